/*
 * Shows and edits the current project's status and performance in a title bar, using a label, a
 * status drop-down with three statuses and a square performance drop-down of coloured images.
 * RefreshFromData applies the stored label text and fonts and refills both combos from
 * Interface.Instance.CurrentProject. It then calls DetermineLayout to place the children. While
 * the combos are refilled, mFireEvents is cleared so the selection handlers do not raise
 * OnStatusChanged or OnPerformanceChanged. Static helpers map a project colour to fill and text
 * colours, and ComboBoxStatusItem pairs a status with its localized display text.
 */
using System;
using System.Text;
using TalraBex.Common;
using TalraBex.DataModel;
using System.Drawing;
using System.Windows.Forms;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using TalraBex.ConfigLibrary;
using TalraBex.DataModel.UIState;
using TalraBex.Controller;
using TalraBex.ResizeLib;
using Infragistics.Win.UltraWinEditors;
using TalraBex.ControlLib.Events;

namespace TalraBex.ControlLib.Title
{
    public class TitleStatusControl : TitleControlBase
    {
        #region RESOURCE DECLARATIONS
        /// <summary>
        /// Width in pixels passed to PrintAttribute as ExtraComboWidth for both combos.
        /// </summary>
        private const int ComboButtonWidth = 20;
        #endregion

        #region MEMBER DECLARATIONS

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label mStatusLabel;
        private System.Drawing.Font mStatusLabelFont;
        /// <summary>
        /// Held apart from the label and only copied onto it in RefreshFromData.
        /// </summary>
        private string mStatusLabelText;
        [PrintAttribute(true, ExtraComboWidth = ComboButtonWidth, FillParentHeight = true)]
        private UltraComboEditor mStatusComboBox;
        [PrintAttribute(true, ExtraComboWidth = ComboButtonWidth, FillParentHeight = false)]
        private UltraComboEditor mPerformanceComboBox;
        private ToolTip mStatusToolTip;
        private ToolTip mColourToolTip;
        /// <summary>
        /// Shared by both combos: RefreshFromData applies it to each, and MaxItemWidth measures
        /// status text with it.
        /// </summary>
        private System.Drawing.Font mStatusComboBoxFont;

        private eStatus mStatus;
        /// <summary>
        /// Cleared by SetStatusComboBox and SetPerformanceComboBox while they clear and reselect
        /// items, so the SelectionChanged handlers do not forward those programmatic changes as
        /// user edits.
        /// </summary>
        private bool mFireEvents = true;
        #endregion


        #region Constructors and Destructor

        /// <summary>
        /// Construct a TitleStatus object.
        /// </summary>
        public TitleStatusControl()
        {
            Trace.Write(eTraceLevel.Entry, "Entry: TitleStatusControl.TitleStatusControl()");
            InitializeComponent();

            //Style -------------------
            BackColor = CustomSettings.Colours.Title;
            string fontName = CustomSettings.Font.DefaultFontName;
            float fontSize = CustomSettings.Font.Header.StatusSize;
            Font commonFont = new Font(fontName, fontSize, FontHelper.Style(fontName, FontStyle.Regular));
            // Both font setters run before mStatusLabel exists, so their null checks skip
            // RefreshFromData here, which would otherwise reach controls not yet created.
            StatusLabelFont = commonFont;
            StatusComboBoxFont = commonFont;

            //Create the component label (must be on top left).
            mStatusLabel = new Label();
            mStatusLabel.AutoSize = true;
            mStatusLabel.ForeColor = CustomSettings.Colours.DefaultItemText;

            //Create the status combo, and populate it with the possible statuses.
            mStatusComboBox = new UltraComboEditor();
            mStatusComboBox.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            mStatusComboBox.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
            // SelectionChanged drives StatusComboBox_SelectedValueChanged, which turns user picks
            // into OnStatusChanged.
            mStatusComboBox.SelectionChanged += new EventHandler(StatusComboBox_SelectedValueChanged);
            mStatusComboBox.TabIndex = 0;
            mStatusComboBox.ForeColor = CustomSettings.Colours.DefaultItemText;
            // Filling now also selects the project's current status, with event forwarding
            // suppressed inside the call.
            SetStatusComboBox();

            //Create the performance combo, and populate it with the possible statuses.
            mPerformanceComboBox = new UltraComboEditor();
            mPerformanceComboBox.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            mPerformanceComboBox.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
            mPerformanceComboBox.SelectionChanged += new EventHandler(PerformanceComboBox_SelectedValueChanged);
            // Width equals the status combo's height so the performance combo starts square, like
            // the colourComboSize used in DetermineLayout.
            mPerformanceComboBox.Width = mStatusComboBox.Height;
            mPerformanceComboBox.TabIndex = 1;
            mPerformanceComboBox.ForeColor = CustomSettings.Colours.DefaultItemText;
            SetPerformanceComboBox();

            // Order matters here: SetStatusToolTip registers its tip through mColourToolTip, which
            // SetColourToolTip creates, and it only does so once mStatusComboBox exists.
            SetColourToolTip();
            SetStatusToolTip();

            Controls.Add(mStatusLabel);
            Controls.Add(mPerformanceComboBox);
            Controls.Add(mStatusComboBox);
            // Keeps the status combo drawn above the performance combo wherever GetStatusComboLeft
            // makes their bounds overlap.
            mStatusComboBox.BringToFront();

            // Both combos start hidden. Setting ShowPerformance also moves the status combo
            // through GetStatusComboLeft.
            ShowStatus = false;
            ShowPerformance = false;
            
            Trace.Write(eTraceLevel.Exit, "Exit: TitleStatusControl.TitleStatusControl()");
        }

        /// <summary>
        /// Add items to the status combo.
        /// Ensures that the data value is the status object (not the integet value of the status).
        /// </summary>
        protected void SetStatusComboBox()
        {
            Trace.Write(eTraceLevel.Entry, "Entry: TitleStatusControl.SetStatusComboBox()");
            // Suppresses forwarding while items are cleared and the selection is set by code; it
            // is switched back on only after the selection, so that selection never reaches
            // subscribers.
            mFireEvents = false;
            mStatusComboBox.Items.Clear();

            //Hard code the statuses that can be set
            //(note that ALL possible statuses cannot be used).
            ComboBoxStatusItem notstarted = new ComboBoxStatusItem(eStatus.NotStarted);
            ComboBoxStatusItem inprogress = new ComboBoxStatusItem(eStatus.InProgress);
            ComboBoxStatusItem complete = new ComboBoxStatusItem(eStatus.Completed);

            // Each item's data value is the ComboBoxStatusItem itself and its text is the
            // localized StatusText, so the handler reads the status back with an 'as' cast.
            mStatusComboBox.Items.Add(notstarted, notstarted.StatusText);
            mStatusComboBox.Items.Add(inprogress, inprogress.StatusText);
            mStatusComboBox.Items.Add(complete, complete.StatusText); 

            //Set the selected value to the current status.
            foreach (Infragistics.Win.ValueListItem item in mStatusComboBox.Items)
            {
                // A project status not offered here, such as Waiting or Deferred, matches no item,
                // and the loop selects nothing.
                ComboBoxStatusItem statusItem = item.DataValue as ComboBoxStatusItem;
                if (statusItem != null)
                    if (statusItem.Status == Interface.Instance.CurrentProject.Status)
                    {
                        mStatusComboBox.SelectedItem = item;
                        break;//drop out - we have what we're looking for.
                    }
            }
            mFireEvents = true;
            Trace.Write(eTraceLevel.Exit, "Exit: TitleStatusControl.SetStatusComboBox()");
        }

        /// <summary>
        /// Add items to the colour combo.
        /// Ensures that the data value is the colour object (not the integet value of the colour).
        /// </summary>
        protected void SetPerformanceComboBox()
        {
            Trace.Write(eTraceLevel.Entry, "Entry: TitleStatusControl.SetPerformanceComboBox()");
            // Same suppression as in SetStatusComboBox, restored after the current performance is
            // selected.
            mFireEvents = false;
            mPerformanceComboBox.Items.Clear();
            mPerformanceComboBox.ReadOnly = false;
            
            //Hard code the colours that can be set.
            Infragistics.Win.ValueListItem none = mPerformanceComboBox.Items.Add(DataModel.Objects.ePerformance.None, " ");
            none.Appearance.Image = PerformanceGraphics.NoneImage;
            none.Appearance.BackColor = PerformanceGraphics.NoneColour;
            none.Appearance.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            Infragistics.Win.ValueListItem good = mPerformanceComboBox.Items.Add(DataModel.Objects.ePerformance.Good, " ");
            good.Appearance.Image = PerformanceGraphics.GoodImage;
            good.Appearance.BackColor = PerformanceGraphics.GoodColour;
            good.Appearance.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            Infragistics.Win.ValueListItem neutral = mPerformanceComboBox.Items.Add(DataModel.Objects.ePerformance.Neutral, " ");
            neutral.Appearance.Image = PerformanceGraphics.NeutralImage;
            neutral.Appearance.BackColor = PerformanceGraphics.NeutralColour;
            neutral.Appearance.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            Infragistics.Win.ValueListItem bad = mPerformanceComboBox.Items.Add(DataModel.Objects.ePerformance.Bad, " ");
            bad.Appearance.Image = PerformanceGraphics.BadImage;
            bad.Appearance.BackColor = PerformanceGraphics.BadColour;
            bad.Appearance.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;

            //Set the selected value to the current colour.
            foreach (Infragistics.Win.ValueListItem item in mPerformanceComboBox.Items)
            {
                object dataValue = item.DataValue;
                // Every item added above carries an ePerformance data value, so this direct cast
                // holds for each item in the list.
                DataModel.Objects.ePerformance colour = (DataModel.Objects.ePerformance)dataValue;
                // A project performance that is none of the four items leaves the combo without a
                // selection.
                if (colour == Interface.Instance.CurrentProject.Performance)
                {
                    mPerformanceComboBox.SelectedItem = item;
                    break;//drop out - we have what we're looking for.
                }
            }

            mFireEvents = true;
            Trace.Write(eTraceLevel.Exit, "Exit: TitleStatusControl.SetPerformanceComboBox()");
        }

        /// <summary>
        /// Set tool tip text of the performance combo.
        /// </summary>
        protected void SetColourToolTip()
        {
            Trace.Write(eTraceLevel.Entry, "Entry: TitleStatusControl.SetColourToolTip()");
            //Override tool tip which was created in a parent control.
            mColourToolTip = new ToolTip();
            Trace.Write(eTraceLevel.Exit, "Exit: TitleStatusControl.SetColourToolTip()");
        }

        /// <summary>
        /// Set tool tip text of the status combo.
        /// </summary>
        protected void SetStatusToolTip()
        {
            Trace.Write(eTraceLevel.Entry, "Entry: TitleStatusControl.SetStatusToolTip()");
            //Override tool tip which was created in a parent control.
            mStatusToolTip = new ToolTip();

            if (mStatusComboBox != null)
            {
                // The tip text is looked up in the string cache under the StatusToolTip key.
                string tip = StringCache.Instance.GetString("StatusToolTip");
                mColourToolTip.SetToolTip(mStatusComboBox, tip);
            }
            Trace.Write(eTraceLevel.Exit, "Exit: TitleStatusControl.SetStatusToolTip()");
        }

        /// <summary>
        /// Return the colour appropriate for the project text (based on project colour).
        /// </summary>
        /// <param name="xiColour">The colour of the project</param>
        /// <param name="xiGreyscale">True if in greyscale</param>
        /// <returns></returns>
        public static Color ProjectTextColour(DataModel.Objects.eColour xiColour, bool xiGreyscale)
        {
            Trace.Write(eTraceLevel.Entry, "Entry: TitleStatus.ProjectTextColour()");
            Color foreColour = Color.Empty;
            // Green, Orange and Red each map to a configured text colour, with a separate
            // greyscale variant when xiGreyscale is true; any other value gives Color.Empty. For
            // example, Red with xiGreyscale true returns ProjectStatusGreyscaleRedText.
            switch (xiColour)
            {
                case DataModel.Objects.eColour.Green:
                    if (xiGreyscale == true)
                        foreColour = CustomSettings.Colours.ProjectStatusGreyscaleGreenText;
                    else
                        foreColour = CustomSettings.Colours.ProjectStatusGreenText;
                    break;

                case DataModel.Objects.eColour.Orange:
                    if (xiGreyscale == true)
                        foreColour = CustomSettings.Colours.ProjectStatusGreyscaleOrangeText;
                    else
                        foreColour = CustomSettings.Colours.ProjectStatusOrangeText;
                    break;

                case DataModel.Objects.eColour.Red:
                    if (xiGreyscale == true)
                        foreColour = CustomSettings.Colours.ProjectStatusGreyscaleRedText;
                    else
                        foreColour = CustomSettings.Colours.ProjectStatusRedText;
                    break;
                default:
                    foreColour = Color.Empty;
                    break;
            }
            Trace.Write(eTraceLevel.Exit, "Exit: TitleStatus.ProjectTextColour()");
            return foreColour;
        }

        /// <summary>
        /// Return the colour appropriate for the project status (based on project colour).
        /// </summary>
        /// <param name="xiColour">The colour of the project</param>
        /// <param name="xiGreyscale">True if the in greyscale</param>
        /// <returns></returns>
        public static Color ProjectStatusColour(DataModel.Objects.eColour xiColour, bool xiGreyscale)
        {
            Trace.Write(eTraceLevel.Entry, "Entry: ProjectStatusColour");
            Color returnColour = Color.Empty;
            // Same mapping as ProjectTextColour but to fill colours; unlike it, an unrecognised
            // colour also writes a warning trace before returning Color.Empty.
            switch (xiColour)
            {
                case DataModel.Objects.eColour.Green:
                    if (xiGreyscale == true)
                        returnColour = CustomSettings.Colours.ProjectStatusGreyscaleGreen;
                    else
                        returnColour = CustomSettings.Colours.ProjectStatusGreen;
                    break;

                case DataModel.Objects.eColour.Orange:
                    if (xiGreyscale == true)
                        returnColour = CustomSettings.Colours.ProjectStatusGreyscaleOrange;
                    else
                        returnColour = CustomSettings.Colours.ProjectStatusOrange;
                    break;

                case DataModel.Objects.eColour.Red:
                    if (xiGreyscale == true)
                        returnColour = CustomSettings.Colours.ProjectStatusGreyscaleRed;
                    else
                        returnColour = CustomSettings.Colours.ProjectStatusRed;
                    break;
                default:
                    Trace.Write(eTraceLevel.Warning, "The colour enum has not been recognised (in ProjectStatusColour)");
                    returnColour = Color.Empty;
                    break;
            }
            Trace.Write(eTraceLevel.Exit, "Exit: ProjectStatusColour");
            return returnColour;
        }
        #endregion

        #region TitleControlBase Members
        
        /// <summary>
        /// Display the data currently held in memory
        /// </summary>
        public override void RefreshFromData()
        {
            Trace.Write(eTraceLevel.Entry, "Entry: TitleStatusControl.RefreshFromData()");
            // Label text and fonts set through the properties take effect only here.
            mStatusLabel.Text = mStatusLabelText;
            mStatusLabel.Font = mStatusLabelFont;
            mStatusLabel.BackColor = CustomSettings.Colours.TitleStatusLabel;

            BackColor = CustomSettings.Colours.TitleStatus;

            mStatusComboBox.Font = mStatusComboBoxFont;
            mPerformanceComboBox.Font = mStatusComboBoxFont;

            BackColor = CustomSettings.Colours.Title;

            // Refilling both combos reselects the current project's status and performance;
            // forwarding is suppressed inside these calls.
            SetStatusComboBox();
            SetPerformanceComboBox();
            // Layout runs after the combos are refilled and their fonts set.
            DetermineLayout();

            // Keeps the performance combo as tall as the status combo after layout.
            mPerformanceComboBox.Height = mStatusComboBox.Height;
            Trace.Write(eTraceLevel.Exit, "Exit: TitleStatusControl.RefreshFromData()");
        }

        /// <summary>
        /// Determine the size and position of the children of this control.
        /// </summary>
        public override void DetermineLayout()
        {
            Trace.Write(eTraceLevel.Entry, "Entry: TitleStatusControl.DetermineLayout()");
            // Suspending layout lets the moves below settle in one layout pass at
            // ResumeLayout(true).
            SuspendLayout();

            // Centres the label vertically: with Height 30 and a label 16 high, spareHeight is 14
            // and labelTop is 7.
            int spareHeight = Height - mStatusLabel.Height;
            int labelTop = spareHeight / 2;
            mStatusLabel.Location = new Point(0, labelTop);

            // The performance combo becomes a square whose side is the status combo's height.
            Size colourComboSize = new Size(mStatusComboBox.Height, mStatusComboBox.Height);

            // The combos sit 2 pixels above the label top (y = 5 when labelTop is 7).
            // GetStatusComboLeft runs before the performance combo is moved, so it uses that
            // combo's previous bounds.
            mStatusComboBox.Location = new Point(GetStatusComboLeft(), labelTop - 2);
            // The status combo gets the width left after the square and a margin equal to its top
            // offset: Width 200, combo height 21 and top 5 give 200 - 21 - 5 = 174.
            mStatusComboBox.Width = Width - colourComboSize.Width - (labelTop - 2);

            // Placed at x equal to the status combo's width, 174 in that example, and then sized
            // to the square.
            mPerformanceComboBox.Location = new Point(mStatusComboBox.Width, labelTop - 2);
            mPerformanceComboBox.Size = colourComboSize;
            ResumeLayout(true);
            Trace.Write(eTraceLevel.Exit, "Exit: TitleStatusControl.DetermineLayout()");
        }

        protected int MaxItemWidth()
        {
            Trace.Write(eTraceLevel.Entry, "Enter: TitleStatusControl.MaxItemWidth()");
            // Takes the widest status text measured with the combo font on the shared application
            // Graphics, rounded up, plus 6 pixels of padding. Widths 48.2 and 61.4 give 62, so 68
            // is returned; with no status items the result is 6.
            int width = 0;
            Graphics g = ApplicationStateManager.Instance.AppGraphics;

            foreach (Infragistics.Win.ValueListItem item in mStatusComboBox.Items)
            {
                ComboBoxStatusItem statusItem = item.DataValue as ComboBoxStatusItem;
                if (statusItem != null)
                {
                    string status = statusItem.StatusText;
                    width = (int)Math.Ceiling(Math.Max(g.MeasureString(status, mStatusComboBoxFont).Width, width));
                }
            }

            width += 6;
            Trace.Write(eTraceLevel.Entry, "Enter: TitleStatusControl.MaxItemWidth()");
            return width;
        }
        #endregion

        #region TitleControlBase Overrides

        /// <summary>
        /// Tidy up any resources before removing the control
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's components container only on an explicit Dispose, not from a
            // finalizer, then passes on to the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Return the label type which identifies this TitleLabel
        /// </summary>
        public override eTitleType TitleType
        {
            get
            {
                Trace.Write(eTraceLevel.Entry, "Get the property TitleType");
                // Identifies this title control as the State title type.
                return eTitleType.State;
            }
        }
        #endregion

        #region PROPERTIES (data)

        /// <summary>
        /// Get/Set the font used for the status label.
        /// </summary>
        public System.Drawing.Font StatusLabelFont
        {
            get
            {
                Trace.Write(eTraceLevel.Get, "Get the property StatusLabelFont");
                return mStatusLabelFont;
            }
            set
            {
                Trace.Write(eTraceLevel.Set, "Set the property StatusLabelFont");
                // What is stored is the font ResizeManager.GetFont returns for the given value.
                mStatusLabelFont = ResizeManager.GetFont(value);
                // This guard matters because the constructor sets this before the label and combo
                // exist. Once both exist, the text colours are reset and a full RefreshFromData
                // refills the combos.
                if (mStatusLabel != null && mStatusComboBox != null)
                {
                    mStatusLabel.ForeColor = CustomSettings.Colours.DefaultItemText;
                    mStatusComboBox.ForeColor = CustomSettings.Colours.DefaultItemText;
                    this.RefreshFromData();
                }
            }
        }

        #region Label Text

        /// <summary>
        /// Get/Set the label text.
        /// </summary>
        public string StatusLabelText
        {
            get
            {
                Trace.Write(eTraceLevel.Get, "Get the property StatusLabelText");
                return mStatusLabelText;
            }

            set
            {
                Trace.Write(eTraceLevel.Set, "Get the property StatusLabelText");
                // Not shown on the label until RefreshFromData runs.
                mStatusLabelText = value;
            }
        }
        #endregion

        #region Status Combo Box

        /// <summary>
        /// Get/Set the status combo box font.
        /// </summary>
        public System.Drawing.Font StatusComboBoxFont
        {
            get
            {
                Trace.Write(eTraceLevel.Get, "Get the property StatusComboBoxFont");
                return this.mStatusComboBoxFont;
            }
            set
            {
                Trace.Write(eTraceLevel.Set, "Set the property StatusComboBoxFont");
                mStatusComboBoxFont = ResizeManager.GetFont(value);
                // Same guard as StatusLabelFont; once the controls exist, a new font causes a full
                // RefreshFromData.
                if (mStatusLabel != null && mStatusComboBox != null)
                {
                    this.RefreshFromData();
                }
            }
        }
        #endregion

        #region Show Status

        /// <summary>
        /// Should the sttus be shown?
        /// </summary>
        public bool ShowStatus
        {
            get
            {
                // WinForms Visible reads false while the control or any parent is hidden, so this
                // can read false even after being set true.
                return mStatusComboBox.Visible;
            }
            set
            {
                mStatusComboBox.Visible = value;
            }
        }
        #endregion

        #region Show Performance

        /// <summary>
        /// Should the performance be shown?
        /// </summary>
        public bool ShowPerformance
        {
            get
            {
                return mPerformanceComboBox.Visible;
            }
            set
            {
                mPerformanceComboBox.Visible = value;
                // Moving the status combo here keeps it against the performance combo's left edge
                // when that is shown, or its right edge when hidden.
                mStatusComboBox.Left = GetStatusComboLeft();

            }
        }

        #endregion


        #endregion

        #region Combo Position
        protected int GetStatusComboLeft()
        {
            int left = 0;
            // Example: with the performance combo at Left 150 and Right 171 and a status combo 100
            // wide, left is 50 when performance is shown and 71 when hidden. Negative results are
            // clamped to 0; ShowPerformance reflects the Visible rule noted above.
            if (!ShowPerformance)
                left = mPerformanceComboBox.Right - mStatusComboBox.Width;
            else
                left = mPerformanceComboBox.Left - mStatusComboBox.Width;

            if (left < 0)
                left = 0;

            return left;
        }
        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TitleStatusControl));
            this.Name = "TitleStatusControl";
        }
        #endregion

        #region Status Event Setup

        /// <summary>
        /// Raised by the status combo's selection handler with the chosen eStatus, only while
        /// mFireEvents is set.
        /// </summary>
        public delegate void StatusChanged(object sender, StatusChangedEventArgs e);
               
        public event StatusChanged OnStatusChanged;
        #endregion

        #region Performance Event Setup

        /// <summary>
        /// Raised by the performance combo's selection handler with the chosen ePerformance, only
        /// while mFireEvents is set.
        /// </summary>
        public delegate void PerformanceChanged(object sender, PerformanceChangedEventArgs e);

        public event PerformanceChanged OnPerformanceChanged;
        #endregion

        #region Status event handling
        private void StatusComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.Entry, "Entry: TitleStatusControl.StatusComboBox_SelectedValueChanged()");
                // Only changes made with mFireEvents true and at least one subscriber are
                // forwarded; an item whose data value is not a ComboBoxStatusItem is ignored.
                if (mFireEvents && OnStatusChanged != null)
                {
                    ComboBoxStatusItem value = mStatusComboBox.SelectedItem.DataValue as ComboBoxStatusItem;
                    if (value != null)
                    {
                        StatusChangedEventArgs args = new StatusChangedEventArgs(value.Status);
                        OnStatusChanged(this, args);
                    }
                }
            Trace.Write(eTraceLevel.Exit, "Exit: TitleStatusControl.StatusComboBox_SelectedValueChanged()");
        }
        #endregion

        #region Performance event handling
        private void PerformanceComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.Entry, "Entry: TitleStatusControl.PerformanceComboBox_SelectedValueChanged()");
                if (mFireEvents && OnPerformanceChanged != null)
                {
                    // The data value is the ePerformance stored on each item by
                    // SetPerformanceComboBox.
                    DataModel.Objects.ePerformance value = (DataModel.Objects.ePerformance)mPerformanceComboBox.SelectedItem.DataValue;
                    PerformanceChangedEventArgs args = new PerformanceChangedEventArgs(value);
                    OnPerformanceChanged(this, args);
                }
                // This step runs even while events are suppressed, so the selection made by
                // SetPerformanceComboBox also recolours the combo to that item's back colour.
                if (mPerformanceComboBox.SelectedItem != null)
                    mPerformanceComboBox.BackColor = mPerformanceComboBox.SelectedItem.Appearance.BackColor;
            Trace.Write(eTraceLevel.Exit, "Exit: TitleStatusControl.PerformanceComboBox_SelectedValueChanged()");
        }
        #endregion

        #region Draw     
        private void PerformanceComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            Trace.Write(eTraceLevel.Entry, "Entry: TitleStatusControl.PerformanceComboBox_DrawItem()");
            if (e.Index >= 0)
            {
                DataModel.Objects.ePerformance colour = (DataModel.Objects.ePerformance)((ComboBox)sender).Items[e.Index];
                SolidBrush colourBrush = new SolidBrush(CustomSettings.Colours.DefaultItemText);
                Brush highlight = new SolidBrush(Color.White);
                e.Graphics.FillRectangle(highlight, e.Bounds);
                Rectangle colourRect = e.Bounds;
                colourRect.Width = colourRect.Height;
                e.DrawFocusRectangle();
            }
            Trace.Write(eTraceLevel.Exit, "Exit: TitleStatusControl.ColourComboBox()");
        }

        private void mStatusComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            Trace.Write(eTraceLevel.Entry, "Entry: TitleStatusControl.mStatusComboBox_DrawItem()");

            if (e.Index >= 0)
            {
                ComboBoxStatusItem value = (ComboBoxStatusItem)((ComboBox)sender).Items[e.Index];
                Brush Text = new SolidBrush(CustomSettings.Colours.DefaultItemText);
                Brush Back = new SolidBrush(CustomSettings.Colours.DefaultItemTextBack);


                e.Graphics.FillRectangle(Back, e.Bounds);
                e.Graphics.DrawString(value.StatusText, mStatusComboBox.Font, Text, e.Bounds);
                e.DrawFocusRectangle();
            }
            Trace.Write(eTraceLevel.Exit, "Exit : TitleStatusControl.mStatusComboBox_DrawItem()");
        }
        #endregion
    }

    /// <summary>
    /// An item to be passed in to the SelectedItem arguments property of a ComboBox.
    /// </summary>
    public class ComboBoxStatusItem
    {
        /// <summary>
        /// The status this item wraps; it can be replaced through Status, which changes what
        /// StatusText returns.
        /// </summary>
        protected eStatus mStatus;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="xiStatus"></param>
        public ComboBoxStatusItem(eStatus xiStatus)
        {
            Trace.Write(eTraceLevel.Entry, "Entry: ComboBoxStatusItem.ComboBoxStatusItem()");
            mStatus = xiStatus;
            Trace.Write(eTraceLevel.Exit, "Exit: ComboBoxStatusItem.ComboBoxStatusItem()");
        }

        /// <summary>
        /// Get/Set the status wrapped into this object.
        /// </summary>
        public eStatus Status
        {
            get
            {
                Trace.Write(eTraceLevel.Get, "Get the property Status");
                return mStatus;
            }
            set
            {
                Trace.Write(eTraceLevel.Set, "Set the property Status");
                mStatus = value;
            }
        }

        /// <summary>
        /// Get the text to display in the combo box, based on the status property.
        /// </summary>
        public string StatusText
        {
            get
            {
                Trace.Write(eTraceLevel.Get, "Get the property StatusText");
                string stringValue = "";

                // Five statuses map to localized strings looked up in StringCache by key; any
                // other value writes a warning trace and gives an empty string. TitleStatusControl
                // offers only three of them in its status combo.
                switch (mStatus)
                {
                    case eStatus.NotStarted:
                        stringValue = StringCache.Instance.GetString("StatusNotStartedText");
                        break;
                    case eStatus.InProgress:
                        stringValue = StringCache.Instance.GetString("StatusInProgressText");
                        break;
                    case eStatus.Completed:
                        stringValue = StringCache.Instance.GetString("StatusCompletedText");
                        break;
                    case eStatus.Waiting:
                        stringValue = StringCache.Instance.GetString("StatusWaitingText");
                        break;
                    case eStatus.Deferred:
                        stringValue = StringCache.Instance.GetString("StatusDeferredText");
                        break;
                    default:
                        Trace.Write(eTraceLevel.Warning, "The status enum has not been recognised (in StatusText)");
                        stringValue = "";
                        break;
                }

                return stringValue;
            }
        }
    }
}
