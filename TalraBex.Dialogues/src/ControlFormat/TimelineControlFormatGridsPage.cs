/*
 * Edits the timeline grid settings: the colour and dash style of the horizontal and vertical grid
 * lines, and whether page extension applies to the first or to all timeline pages. Initialise
 * copies a ControlState into the colour pickers and radio groups and then clears Dirty. User edits
 * set Dirty through PageDataChanged and the colour handlers, and they also call OnChanged through
 * the designer-wired handlers. SaveChanges compares the controls with mState and gathers every
 * difference into one UpdateCommand. Each style button other than None draws a sample of its
 * style, using a pen shared by its direction that is rebuilt whenever that direction's colour
 * changes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using TalraBex.ControlLib.Misc;
using TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;
using Trace = TalraBex.Utils.Trace.Trace;
using TalraBex.Language;

using TalraBex.Commands;

namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// Summary description for TimelineControlFormatGridsPage.
	/// </summary>
	public class TimelineControlFormatGridsPage : ControlFormatDialoguePageBase
    {
        #region Initialisation and Clean up

		/// <summary>
		/// Each direction has six buttons, one for each eTimelineGridLineStyle case handled in
		/// Initialise and SaveChanges. InitializeComponent puts each direction's buttons in its own
		/// panel, so they act as one mutually exclusive group.
		/// </summary>
		private System.Windows.Forms.RadioButton radHorizontalGridLinesDashDot;
		private System.Windows.Forms.RadioButton radHorizontalGridLinesNone;
		private System.Windows.Forms.RadioButton radHorizontalGridLinesSolid;
		private System.Windows.Forms.RadioButton radHorizontalGridLinesDotted;
		private System.Windows.Forms.RadioButton radHorizontalGridLinesDashDotDot;
		private System.Windows.Forms.RadioButton radHorizontalGridLinesDashed;
		private System.Windows.Forms.RadioButton radVerticalGridLinesDashed;
		private System.Windows.Forms.RadioButton radVerticalGridLinesDashDot;
		private System.Windows.Forms.RadioButton radVerticalGridLinesDashDotDot;
		private System.Windows.Forms.RadioButton radVerticalGridLinesDotted;
		private System.Windows.Forms.RadioButton radVerticalGridLinesSolid;
		private System.Windows.Forms.RadioButton radVerticalGridLinesNone;
        /// <summary>
        /// These two panels are the Invalidate(true) targets that repaint a direction's sample
        /// buttons after a colour change or a focus move.
        /// </summary>
        private Panel pnlHorizontalLines;
        private Panel pnlVerticalLines;
        /// <summary>
        /// SaveChanges compares SelectedColour with the state's colour. OnColourValueChanged has
        /// two subscribers: the designer handler that calls OnChanged, and the constructor's
        /// handler that rebuilds the pen and sets Dirty.
        /// </summary>
        private ColourPicker usrColourVerticalLines;
        private ColourPicker usrColourHorizontalLines;
        private Label lblHorizontalLinesStyle;
        private Label lblHorizontalLinesColour;
        private Label lblVerticalLinesStyle;
        private Label lblVerticalLinesColour;

        /// <summary>
        /// One pen serves all sample buttons of a direction. The paint handlers change its
        /// DashStyle before each draw, and the colour handlers replace the whole pen.
        /// </summary>
        private Pen mVerticalLinesPen;
        private Pen mHorizontalLinesPen;
        private Panel pnlGeneral;
        private RadioButton radExtendFirst;
        private RadioButton radExtendAll;
        private Label lblExtendPage;
        private Label lblHorizontal;
        private Label lblVertical;
        private Label lblGeneral;
        private Container components = null;
        /// <summary>
        /// Set by Initialise and read by SaveChanges, which passes this same object to
        /// UpdateCommand as the target of the edits. While it is null the page builds no command.
        /// </summary>
        protected TimelineControlState mState;

        /// <summary>
        /// Builds the controls, wires the extra event handlers, fills in the localised text,
        /// creates the black sample pens and formats the three subsection labels.
        /// </summary>
        public TimelineControlFormatGridsPage()
        {
            Trace.Write(eTraceLevel.LOW, "TimelineControlFormatGridsPage - Constructor");

            // The controls only exist after InitializeComponent runs, so every handler below must
            // be attached after this call.
            InitializeComponent();

            //need to add the change handler for a property change
            radVerticalGridLinesDashDot.CheckedChanged += new EventHandler(PageDataChanged);
            radVerticalGridLinesDashDotDot.CheckedChanged += new EventHandler(PageDataChanged);
            radVerticalGridLinesDashed.CheckedChanged += new EventHandler(PageDataChanged);
            radVerticalGridLinesDotted.CheckedChanged += new EventHandler(PageDataChanged);
            radVerticalGridLinesNone.CheckedChanged += new EventHandler(PageDataChanged);
            radVerticalGridLinesSolid.CheckedChanged += new EventHandler(PageDataChanged);

            // The horizontal group is wired the same way. A click raises CheckedChanged on both
            // the button being unchecked and the one being checked, so Dirty is set twice, and
            // setting it to true twice has the same effect as once.
            radHorizontalGridLinesDashDot.CheckedChanged += new EventHandler(PageDataChanged);
            radHorizontalGridLinesDashDotDot.CheckedChanged += new EventHandler(PageDataChanged);
            radHorizontalGridLinesDashed.CheckedChanged += new EventHandler(PageDataChanged);
            radHorizontalGridLinesDotted.CheckedChanged += new EventHandler(PageDataChanged);
            radHorizontalGridLinesNone.CheckedChanged += new EventHandler(PageDataChanged);
            radHorizontalGridLinesSolid.CheckedChanged += new EventHandler(PageDataChanged);

            // The extend buttons share pnlGeneral, so they form a separate two-button group whose
            // changes also mark the page dirty.
            radExtendAll.CheckedChanged += new EventHandler(PageDataChanged);
            radExtendFirst.CheckedChanged += new EventHandler(PageDataChanged);

            // When a horizontal style button gets focus its whole panel is repainted, so the
            // painted focus box follows the focus.
            radHorizontalGridLinesDashDot.Enter += new EventHandler(HorizontalRadioButtonFocusChanged);
            radHorizontalGridLinesDashDotDot.Enter += new EventHandler(HorizontalRadioButtonFocusChanged);
            radHorizontalGridLinesDashed.Enter += new EventHandler(HorizontalRadioButtonFocusChanged);
            radHorizontalGridLinesDotted.Enter += new EventHandler(HorizontalRadioButtonFocusChanged);
            radHorizontalGridLinesNone.Enter += new EventHandler(HorizontalRadioButtonFocusChanged);
            radHorizontalGridLinesSolid.Enter += new EventHandler(HorizontalRadioButtonFocusChanged);

            // These handlers run in addition to the designer-wired OnColourValueChanged handlers.
            // Those call OnChanged, while these rebuild the sample pen and set Dirty.
            usrColourVerticalLines.OnColourValueChanged += new EventHandler(VerticalColourChanged);
            usrColourHorizontalLines.OnColourValueChanged += new EventHandler(HorizontalColourChanged);
            
            
            // The None buttons get no Paint handler, so they show only their localised text and no
            // sample line.
            radVerticalGridLinesDashed.Paint += new PaintEventHandler(radVerticalGridLinesDashed_Paint);
            radVerticalGridLinesDashDot.Paint += new PaintEventHandler(radVerticalGridLinesDashDot_Paint);
            radVerticalGridLinesDashDotDot.Paint += new PaintEventHandler(radVerticalGridLinesDashDotDot_Paint);
            radVerticalGridLinesDotted.Paint += new PaintEventHandler(radVerticalGridLinesDotted_Paint);
            radVerticalGridLinesSolid.Paint += new PaintEventHandler(radVerticalGridLinesSolid_Paint);

            // Only the None buttons receive Text below, so the painted line is the only label the
            // other style buttons show.
            radHorizontalGridLinesDashDot.Paint += new PaintEventHandler(radHorizontalGridLinesDashDot_Paint);
            radHorizontalGridLinesDashDotDot.Paint += new PaintEventHandler(radHorizontalGridLinesDashDotDot_Paint);
            radHorizontalGridLinesDashed.Paint += new PaintEventHandler(radHorizontalGridLinesDashed_Paint);
            radHorizontalGridLinesDotted.Paint += new PaintEventHandler(radHorizontalGridLinesDotted_Paint);
            radHorizontalGridLinesSolid.Paint += new PaintEventHandler(radHorizontalGridLinesSolid_Paint);

            #region Localize strings

            // Text assigned here replaces the placeholder text set in InitializeComponent, such as
            // "Colour", "Style" or "txtNone".
            lblVertical.Text = StringCache.Instance["txtVerticalLines"];
            lblHorizontal.Text = StringCache.Instance["txtHorizontalLines"];
            // The chained assignment gives both None buttons the same looked-up string.
            radHorizontalGridLinesNone.Text =
            radVerticalGridLinesNone.Text = StringCache.Instance["txtNone"];

            lblHorizontalLinesColour.Text =
            lblVerticalLinesColour.Text = StringCache.Instance["txtColour"];

            lblHorizontalLinesStyle.Text =
            lblVerticalLinesStyle.Text = StringCache.Instance["txtStyle"];

            lblExtendPage.Text = StringCache.Instance["txtExtendPage"];
            radExtendAll.Text = StringCache.Instance["txtExtendAll"];
            radExtendFirst.Text = StringCache.Instance["txtExtendFirst"];

            lblGeneral.Text = StringCache.Instance["txtGeneral"];

            #endregion

            // These black pens are used until a colour picker raises its change event. Width 0.1
            // is the thinnest pen GDI+ accepts, and it draws one pixel wide.
            mVerticalLinesPen = new Pen(Color.Black, 0.1f);
            mHorizontalLinesPen = new Pen(Color.Black, 0.1f);

            //Format subsections
            DialoguePageBase.FormatSubsectionLabel(lblHorizontal);
            DialoguePageBase.FormatSubsectionLabel(lblVertical);
            DialoguePageBase.FormatSubsectionLabel(lblGeneral);

            Trace.Write(eTraceLevel.LOW, "TimelineControlFormatGridsPage - Constructor - Exit ");
        }
        #endregion

        #region CommandManager

        /// <summary>
        /// Loads the page from the control state. The call order matters: the state is resolved
        /// first, then the controls are filled, and Dirty is cleared last.
        /// </summary>
        public override void Initialise(ControlState xiState)
        {
            // Initialise must run before SaveChanges, because SaveChanges depends on the mState
            // set here.
            Trace.Write(eTraceLevel.LOW, "TimelineControlFormatGridsPage - Initialise");

            // A grid page opened from an activity group detail edits that detail's embedded
            // timeline state, not the wrapper. Any other state that is not a TimelineControlState
            // leaves mState null.
            if (xiState is ActivityGroupDetailControlState)
            {
                // mState keeps the reference returned here, so the command built later targets the
                // embedded timeline state itself.
                mState = ((ActivityGroupDetailControlState)xiState).TimelineControlState;
            }
            else
            {
                mState = xiState as TimelineControlState;
            }

            // With no timeline state the controls keep their designer defaults and Dirty is left
            // untouched. SaveChanges then returns null.
            if (mState == null)
            {
                return;
            }

            // The colours are loaded first. Any Dirty set through a picker's change event is
            // cleared by the final assignment, as is the Dirty set by the radio buttons.
            usrColourVerticalLines.SelectedColour = mState.VerticalGridLineColour;
            usrColourHorizontalLines.SelectedColour = mState.HorizontalGridLineColour;

            // A value outside the listed cases leaves every button in the group unchecked.
            // SaveChanges then falls back to DASHED for the style groups and adds no PagesToExtend
            // entry.
            switch (mState.PagesToExtend)
            {
                // Checking a button here unchecks any other button in its panel, and
                // CheckedChanged fires for both buttons.
                case eExtendPage.ALL_PAGES: radExtendAll.Checked = true; break;
                case eExtendPage.FIRST_PAGE: radExtendFirst.Checked = true; break;
            }

            // Each enum value maps to the button of the matching name. SaveChanges performs the
            // reverse mapping, and both must stay in step for a saved style to load back into the
            // same button.
            switch (mState.VerticalGridLineStyle)
            {
                case eTimelineGridLineStyle.DASH_DOT: radVerticalGridLinesDashDot.Checked = true; break;
                case eTimelineGridLineStyle.DASH_DOT_DOT: radVerticalGridLinesDashDotDot.Checked = true; break;
                case eTimelineGridLineStyle.DASHED: radVerticalGridLinesDashed.Checked = true; break;
                case eTimelineGridLineStyle.DOTTED: radVerticalGridLinesDotted.Checked = true; break;
                case eTimelineGridLineStyle.NONE: radVerticalGridLinesNone.Checked = true; break;
                case eTimelineGridLineStyle.SOLID: radVerticalGridLinesSolid.Checked = true; break;
            }

            switch (mState.HorizontalGridLineStyle)
            {
                case eTimelineGridLineStyle.DASH_DOT: radHorizontalGridLinesDashDot.Checked = true; break;
                case eTimelineGridLineStyle.DASH_DOT_DOT: radHorizontalGridLinesDashDotDot.Checked = true; break;
                case eTimelineGridLineStyle.DASHED: radHorizontalGridLinesDashed.Checked = true; break;
                case eTimelineGridLineStyle.DOTTED: radHorizontalGridLinesDotted.Checked = true; break;
                case eTimelineGridLineStyle.NONE: radHorizontalGridLinesNone.Checked = true; break;
                case eTimelineGridLineStyle.SOLID: radHorizontalGridLinesSolid.Checked = true; break;
            }

            // This must stay after the style and page switches: setting Checked above raises
            // CheckedChanged, which runs PageDataChanged and sets Dirty, so clearing it earlier
            // would leave a freshly loaded page marked as changed.
            Dirty = false;

            Trace.Write(eTraceLevel.LOW, "TimelineControlFormatGridsPage - Initialise - exit");
        }

        /// <summary>
        /// Builds the command that applies the page's edits to mState. It returns null when there
        /// is no state or when nothing differs.
        /// </summary>
        public override CommandBase SaveChanges()
        {
            CommandBase lCommand = null;

            Trace.Write(eTraceLevel.LOW, "TimelineControlFormatGridsPage - SaveChanges");

            // Without a timeline state found by Initialise there is nothing to compare against or
            // update.
            if (mState == null)
            {
                return lCommand;
            }

            // Keys are PropertyInfo objects for properties of the state's runtime type, paired
            // with their new values. ListDictionary.Add throws on a duplicate key, so each
            // property must be added at most once.
            ListDictionary lProperties = new ListDictionary();

            // System.Drawing.Color equality also compares how a colour was created. A named colour
            // and an unnamed colour with the same ARGB value therefore count as different here.
            if (usrColourVerticalLines.SelectedColour != mState.VerticalGridLineColour)
            {
                // The property is looked up by its name on the runtime type. If no property has
                // that name, GetProperty returns null, and ListDictionary.Add throws
                // ArgumentNullException for the null key.
                lProperties.Add(mState.GetType().GetProperty("VerticalGridLineColour"), usrColourVerticalLines.SelectedColour);
            }

            if (usrColourHorizontalLines.SelectedColour != mState.HorizontalGridLineColour )
            {
                lProperties.Add(mState.GetType().GetProperty("HorizontalGridLineColour"), usrColourHorizontalLines.SelectedColour);
            }

            // Unlike the colours and styles, this entry is added whenever either extend button is
            // checked, without comparing it to the current value.
            if (radExtendAll.Checked)
            {
                lProperties.Add(mState.GetType().GetProperty("PagesToExtend"), eExtendPage.ALL_PAGES);
            }
            else if(radExtendFirst.Checked)
            {
                // For example, a page reopened and saved with First Timeline Page still checked
                // adds PagesToExtend = FIRST_PAGE, so a command is built even when no other
                // control changed.
                lProperties.Add(mState.GetType().GetProperty("PagesToExtend"), eExtendPage.FIRST_PAGE);
            }

            eTimelineGridLineStyle lVerticalGridLineStyle;
            // DASHED is the value used when no vertical style button is checked, so in that case
            // the saved style is DASHED.
            lVerticalGridLineStyle = eTimelineGridLineStyle.DASHED;

            // Only one button in a panel can be checked at a time, so the order of these tests has
            // no effect while that grouping holds.
            if (radVerticalGridLinesDashDot.Checked)
            {
                lVerticalGridLineStyle = eTimelineGridLineStyle.DASH_DOT;
            }
            else if(radVerticalGridLinesDashDotDot.Checked)
            {
                lVerticalGridLineStyle  = eTimelineGridLineStyle.DASH_DOT_DOT;
            }
            else if(radVerticalGridLinesDashed.Checked)
            {
                lVerticalGridLineStyle = eTimelineGridLineStyle.DASHED;
            }
            else if(radVerticalGridLinesDotted.Checked)
            {
                lVerticalGridLineStyle  = eTimelineGridLineStyle.DOTTED;
            }
            else if(radVerticalGridLinesNone.Checked)
            {
                lVerticalGridLineStyle  = eTimelineGridLineStyle.NONE;
            }
            else if(radVerticalGridLinesSolid.Checked)
            {
                lVerticalGridLineStyle  = eTimelineGridLineStyle.SOLID;
            }
            
            eTimelineGridLineStyle lHorizontalGridLineStyle;
            // As for vertical lines, DASHED is used when no horizontal style button is checked.
            lHorizontalGridLineStyle = eTimelineGridLineStyle.DASHED;

            // This chain matches the vertical one exactly, and each button maps to the enum value
            // of the same name.
            if (radHorizontalGridLinesDashDot.Checked)
            {
                lHorizontalGridLineStyle = eTimelineGridLineStyle.DASH_DOT;
            }
            else if(radHorizontalGridLinesDashDotDot.Checked)
            {
                lHorizontalGridLineStyle  = eTimelineGridLineStyle.DASH_DOT_DOT;
            }
            else if(radHorizontalGridLinesDashed.Checked)
            {
                lHorizontalGridLineStyle = eTimelineGridLineStyle.DASHED;
            }
            else if(radHorizontalGridLinesDotted.Checked)
            {
                lHorizontalGridLineStyle  = eTimelineGridLineStyle.DOTTED;
            }
            else if(radHorizontalGridLinesNone.Checked)
            {
                lHorizontalGridLineStyle  = eTimelineGridLineStyle.NONE;
            }
            else if(radHorizontalGridLinesSolid.Checked)
            {
                lHorizontalGridLineStyle  = eTimelineGridLineStyle.SOLID;
            }

            // Styles are compared only after both have been resolved from the buttons, so an
            // unchanged style adds no entry.
            if (mState.VerticalGridLineStyle != lVerticalGridLineStyle)
            {
                lProperties.Add(mState.GetType().GetProperty("VerticalGridLineStyle"), lVerticalGridLineStyle);
            }

            if (mState.HorizontalGridLineStyle != lHorizontalGridLineStyle)
            {
                lProperties.Add(mState.GetType().GetProperty("HorizontalGridLineStyle"), lHorizontalGridLineStyle);
            }

            //Only create a command if something has actually changed
            if (lProperties.Count > 0)
            {
                // All collected changes go into one UpdateCommand, so they form a single undoable
                // step. When nothing was collected, null is returned.
                lCommand = new UpdateCommand(mState, lProperties);
            }

            Trace.Write(eTraceLevel.LOW, "TimelineControlFormatGridsPage - SaveChanges - exit");

            return lCommand;
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// This handler and the designer-wired *_CheckedChanged handlers both run for a single
        /// change. This one only marks the page dirty, while those call OnChanged.
        /// </summary>
        private void PageDataChanged(Object sender, EventArgs e)
        {
            // This handler is also wired to the extend buttons, so every radio button on the page
            // marks it dirty.
            Trace.Write(eTraceLevel.LOW, "TimelineControlFormatGridsPage - PageDataChanged");

            Dirty = true;

            Trace.Write(eTraceLevel.LOW, "TimelineControlFormatGridsPage - PageDataChanged - exit");
        }

        /// <summary>
        /// SelectedColour is read when the event fires, so the rebuilt pen matches the picker's
        /// current colour. The first draw with it sets its DashStyle.
        /// </summary>
        private void VerticalColourChanged(Object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.LOW, "TimelineControlFormatGridsPage - VerticalColourChanged");

            // A new pen is built because the colour is fixed at construction here. The paint
            // handlers reapply DashStyle, so the new pen's default Solid style is never shown on a
            // dashed sample.
            mVerticalLinesPen = new Pen( new SolidBrush( usrColourVerticalLines.SelectedColour ),0.1f);

            Dirty = true;

            // Passing true also invalidates the child radio buttons, so every sample is repainted
            // in the new colour.
            pnlVerticalLines.Invalidate( true );

            Trace.Write(eTraceLevel.LOW, "TimelineControlFormatGridsPage - VerticalColourChanged - exit");
        }

        /// <summary>
        /// This does for the horizontal group what VerticalColourChanged does for the vertical one,
        /// using its own pen and panel so the two directions keep separate colours.
        /// </summary>
        private void HorizontalColourChanged(Object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.LOW, "TimelineControlFormatGridsPage - HorizontalColourChanged");

            mHorizontalLinesPen = new Pen( new SolidBrush( usrColourHorizontalLines.SelectedColour ), 0.1f );

            Dirty = true;

            // Repaints the horizontal samples, child buttons included, in the newly picked colour.
            pnlHorizontalLines.Invalidate( true );

            Trace.Write(eTraceLevel.LOW, "TimelineControlFormatGridsPage - HorizontalColourChanged - exit");
        }

        /// <summary>
        /// Draws a dashed or plain sample of the pen onto a style radio button. When the button has
        /// focus, a dotted box is drawn around the sample as a focus cue.
        /// </summary>
        private void DrawRadioButtonLine(Pen xiPen, PaintEventArgs e, bool xiFocused)
        {
            // Both the sample line and the focus box are placed from these two values, so changing
            // either one moves both together.
            int lWidth = 40;
            int lLineLeftPos = 18;

            if (xiFocused)
            {
                // The box's vertical span is fixed, while the line's height follows the clip
                // rectangle. With a clip height of 24 the line at y = 11 falls inside the box,
                // which spans y = 3 to y = 19.
                int FOCUS_TOP_PADDING = 3;
                int FOCUS_HEIGHT = 16;

                Pen lFocusPen = new Pen(new SolidBrush(Color.Black), 0.1f);

                // The dot pattern makes the focus box look different from a Solid sample line
                // drawn in black.
                lFocusPen.DashStyle = DashStyle.Dot;

                // The focus box is drawn from x = 16 to x = 66 (width 40 + 10) and from y = 3 to y
                // = 19, so it surrounds the 40 px sample with a margin on each side.
                e.Graphics.DrawRectangle(lFocusPen, lLineLeftPos - 2, FOCUS_TOP_PADDING, lWidth + 10, FOCUS_HEIGHT);
            }

            // The sample line runs from x = 18 to x = 58 (18 + 40), one pixel above the vertical
            // middle of the clip rectangle. For a clip height of 24 it is drawn at y = 11.
            e.Graphics.DrawLine(xiPen, new Point(lLineLeftPos, e.ClipRectangle.Height / 2 - 1),
                new Point(lLineLeftPos + lWidth, e.ClipRectangle.Height / 2 - 1 ));
        }

        /// <summary>
        /// Paint runs after the radio button has drawn itself, so the sample line and focus box
        /// appear on top of the control's own rendering.
        /// </summary>
        private void radVerticalGridLinesDashed_Paint(object sender, PaintEventArgs e)
        {
            if (sender is RadioButton)
            {
                // Each direction has one pen shared by all its sample buttons, so every paint
                // handler must set DashStyle right before drawing. Without this, a sample would be
                // drawn in whatever style the last painted button left on the pen.
                mVerticalLinesPen.DashStyle = DashStyle.Dash;

                DrawRadioButtonLine(mVerticalLinesPen, e, ((RadioButton)sender).Focused);
            }
        }

        /// <summary>
        /// This follows the Dashed handler's pattern: set the style on the shared vertical pen,
        /// then draw, with the focus box shown when this button has focus.
        /// </summary>
        private void radVerticalGridLinesDashDot_Paint(object sender, PaintEventArgs e)
        {
            if (sender is RadioButton)
            {
                mVerticalLinesPen.DashStyle = DashStyle.DashDot;

                DrawRadioButtonLine(mVerticalLinesPen, e, ((RadioButton)sender).Focused);
            }
        }

        /// <summary>
        /// DashDotDot is set on the shared pen just before drawing, like every other sample.
        /// </summary>
        private void radVerticalGridLinesDashDotDot_Paint(object sender, PaintEventArgs e)
        {
            if (sender is RadioButton)
            {
            	mVerticalLinesPen.DashStyle = DashStyle.DashDotDot;
             
                DrawRadioButtonLine(mVerticalLinesPen, e, ((RadioButton)sender).Focused);
           }
        }

        /// <summary>
        /// The Dot style here uses the same DashStyle as the focus box, but this line is drawn with
        /// the picked colour rather than black.
        /// </summary>
        private void radVerticalGridLinesDotted_Paint(object sender, PaintEventArgs e)
        {
            if (sender is RadioButton)
            {
            	mVerticalLinesPen.DashStyle = DashStyle.Dot;

                DrawRadioButtonLine(mVerticalLinesPen, e, ((RadioButton)sender).Focused);
            }
        }

        /// <summary>
        /// Solid has to be set explicitly as well, because the pen may still carry the dash style
        /// of the sample painted before it.
        /// </summary>
        private void radVerticalGridLinesSolid_Paint(object sender, PaintEventArgs e)
        {
            if (sender is RadioButton)
            {
            	mVerticalLinesPen.DashStyle = DashStyle.Solid;

                DrawRadioButtonLine(mVerticalLinesPen, e, ((RadioButton)sender).Focused);
             }
        }

        /// <summary>
        /// The horizontal handlers repeat the vertical ones with mHorizontalLinesPen, so the two
        /// groups can show different colours at the same time.
        /// </summary>
        private void radHorizontalGridLinesDashDot_Paint(object sender, PaintEventArgs e)
        {
            if (sender is RadioButton)
            {
            	mHorizontalLinesPen.DashStyle = DashStyle.DashDot;

                DrawRadioButtonLine(mHorizontalLinesPen, e, ((RadioButton)sender).Focused);

            }
        }

        private void radHorizontalGridLinesDashDotDot_Paint(object sender, PaintEventArgs e)
        {
            if (sender is RadioButton)
            {
            	mHorizontalLinesPen.DashStyle = DashStyle.DashDotDot;
            
                DrawRadioButtonLine(mHorizontalLinesPen, e, ((RadioButton)sender).Focused);

             }
        }

        /// <summary>
        /// Each handler is attached to one button only, so the sender cast below reads that
        /// button's own focus state.
        /// </summary>
        private void radHorizontalGridLinesDashed_Paint(object sender, PaintEventArgs e)
        {
            if (sender is RadioButton)
            {
            	mHorizontalLinesPen.DashStyle = DashStyle.Dash;

                DrawRadioButtonLine(mHorizontalLinesPen, e, ((RadioButton)sender).Focused);
            }
        }

        private void radHorizontalGridLinesDotted_Paint(object sender, PaintEventArgs e)
        {
            if (sender is RadioButton)
            {
            	mHorizontalLinesPen.DashStyle = DashStyle.Dot;

                DrawRadioButtonLine(mHorizontalLinesPen, e, ((RadioButton)sender).Focused);
            }
        }

        /// <summary>
        /// As with the vertical Solid sample, Solid is reset here because the pen is shared with
        /// the dashed horizontal samples.
        /// </summary>
        private void radHorizontalGridLinesSolid_Paint(object sender, PaintEventArgs e)
        {
            if (sender is RadioButton)
            {
            	mHorizontalLinesPen.DashStyle = DashStyle.Solid;

                DrawRadioButtonLine(mHorizontalLinesPen, e, ((RadioButton)sender).Focused);
            }
        }

        /// <summary>
        /// Entering a horizontal style button repaints the panel, so the dotted focus box moves to
        /// the newly focused sample.
        /// </summary>
        private void HorizontalRadioButtonFocusChanged(object sender, EventArgs e)
        {
            // The whole panel is invalidated, children included, rather than only the entered
            // button. This also repaints the button that just lost focus, so its focus box
            // disappears.
            pnlHorizontalLines.Invalidate(true);
        }

        private void VerticalRadioButtonFocusChanged(object sender, EventArgs e)
        {
            pnlVerticalLines.Invalidate(true);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// components is disposed only when disposing is true and it is not null. The base call
        /// then releases the control itself, along with its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Creates every control, places them in the three panels and wires the handlers that call
        /// OnChanged. SuspendLayout and ResumeLayout(false) enclose the setup so layout is not
        /// recalculated after each property assignment. The two line panels have the same size and
        /// the same child positions, so the horizontal and vertical groups look alike.
        /// </summary>
        private void InitializeComponent()
        {
            this.radVerticalGridLinesDashed = new System.Windows.Forms.RadioButton();
            this.radVerticalGridLinesDashDot = new System.Windows.Forms.RadioButton();
            this.radVerticalGridLinesDashDotDot = new System.Windows.Forms.RadioButton();
            this.radVerticalGridLinesDotted = new System.Windows.Forms.RadioButton();
            this.radVerticalGridLinesSolid = new System.Windows.Forms.RadioButton();
            this.radVerticalGridLinesNone = new System.Windows.Forms.RadioButton();
            this.radHorizontalGridLinesNone = new System.Windows.Forms.RadioButton();
            this.radHorizontalGridLinesSolid = new System.Windows.Forms.RadioButton();
            this.radHorizontalGridLinesDotted = new System.Windows.Forms.RadioButton();
            this.radHorizontalGridLinesDashDotDot = new System.Windows.Forms.RadioButton();
            this.radHorizontalGridLinesDashDot = new System.Windows.Forms.RadioButton();
            this.radHorizontalGridLinesDashed = new System.Windows.Forms.RadioButton();
            this.pnlHorizontalLines = new System.Windows.Forms.Panel();
            this.usrColourHorizontalLines = new TalraBex.ControlLib.Misc.ColourPicker();
            this.lblHorizontalLinesColour = new System.Windows.Forms.Label();
            this.lblHorizontalLinesStyle = new System.Windows.Forms.Label();
            this.pnlVerticalLines = new System.Windows.Forms.Panel();
            this.usrColourVerticalLines = new TalraBex.ControlLib.Misc.ColourPicker();
            this.lblVerticalLinesColour = new System.Windows.Forms.Label();
            this.lblVerticalLinesStyle = new System.Windows.Forms.Label();
            this.pnlGeneral = new System.Windows.Forms.Panel();
            this.lblExtendPage = new System.Windows.Forms.Label();
            this.radExtendAll = new System.Windows.Forms.RadioButton();
            this.radExtendFirst = new System.Windows.Forms.RadioButton();
            this.lblHorizontal = new System.Windows.Forms.Label();
            this.lblVertical = new System.Windows.Forms.Label();
            this.lblGeneral = new System.Windows.Forms.Label();
            this.pnlHorizontalLines.SuspendLayout();
            this.pnlVerticalLines.SuspendLayout();
            this.pnlGeneral.SuspendLayout();
            this.SuspendLayout();
            // 
            // radVerticalGridLinesDashed
            // 
            this.radVerticalGridLinesDashed.Location = new System.Drawing.Point(16, 24);
            this.radVerticalGridLinesDashed.Name = "radVerticalGridLinesDashed";
            this.radVerticalGridLinesDashed.TabIndex = 24;
            this.radVerticalGridLinesDashed.CheckedChanged += new System.EventHandler(this.radVerticalGridLinesDashed_CheckedChanged);
            // 
            // radVerticalGridLinesDashDot
            // 
            this.radVerticalGridLinesDashDot.Location = new System.Drawing.Point(16, 48);
            this.radVerticalGridLinesDashDot.Name = "radVerticalGridLinesDashDot";
            this.radVerticalGridLinesDashDot.TabIndex = 25;
            this.radVerticalGridLinesDashDot.CheckedChanged += new System.EventHandler(this.radVerticalGridLinesDashDot_CheckedChanged);
            // 
            // radVerticalGridLinesDashDotDot
            // 
            this.radVerticalGridLinesDashDotDot.Location = new System.Drawing.Point(128, 48);
            this.radVerticalGridLinesDashDotDot.Name = "radVerticalGridLinesDashDotDot";
            this.radVerticalGridLinesDashDotDot.TabIndex = 26;
            this.radVerticalGridLinesDashDotDot.CheckedChanged += new System.EventHandler(this.radVerticalGridLinesDashDotDot_CheckedChanged);
            // 
            // radVerticalGridLinesDotted
            // 
            this.radVerticalGridLinesDotted.Location = new System.Drawing.Point(128, 24);
            this.radVerticalGridLinesDotted.Name = "radVerticalGridLinesDotted";
            this.radVerticalGridLinesDotted.TabIndex = 27;
            this.radVerticalGridLinesDotted.CheckedChanged += new System.EventHandler(this.radVerticalGridLinesDotted_CheckedChanged);
            // 
            // radVerticalGridLinesSolid
            // 
            this.radVerticalGridLinesSolid.Location = new System.Drawing.Point(16, 72);
            this.radVerticalGridLinesSolid.Name = "radVerticalGridLinesSolid";
            this.radVerticalGridLinesSolid.TabIndex = 28;
            this.radVerticalGridLinesSolid.CheckedChanged += new System.EventHandler(this.radVerticalGridLinesSolid_CheckedChanged);
            // 
            // radVerticalGridLinesNone
            // 
            this.radVerticalGridLinesNone.Location = new System.Drawing.Point(128, 72);
            this.radVerticalGridLinesNone.Name = "radVerticalGridLinesNone";
            this.radVerticalGridLinesNone.TabIndex = 29;
            this.radVerticalGridLinesNone.Text = "txtNone";
            this.radVerticalGridLinesNone.CheckedChanged += new System.EventHandler(this.radVerticalGridLinesNone_CheckedChanged);
            // 
            // radHorizontalGridLinesNone
            // 
            this.radHorizontalGridLinesNone.Location = new System.Drawing.Point(128, 72);
            this.radHorizontalGridLinesNone.Name = "radHorizontalGridLinesNone";
            this.radHorizontalGridLinesNone.TabIndex = 27;
            this.radHorizontalGridLinesNone.Text = "txtNone";
            this.radHorizontalGridLinesNone.CheckedChanged += new System.EventHandler(this.radHorizontalGridLinesNone_CheckedChanged);
            // 
            // radHorizontalGridLinesSolid
            // 
            this.radHorizontalGridLinesSolid.Location = new System.Drawing.Point(16, 72);
            this.radHorizontalGridLinesSolid.Name = "radHorizontalGridLinesSolid";
            this.radHorizontalGridLinesSolid.TabIndex = 26;
            this.radHorizontalGridLinesSolid.CheckedChanged += new System.EventHandler(this.radHorizontalGridLinesSolid_CheckedChanged);
            // 
            // radHorizontalGridLinesDotted
            // 
            this.radHorizontalGridLinesDotted.Location = new System.Drawing.Point(128, 24);
            this.radHorizontalGridLinesDotted.Name = "radHorizontalGridLinesDotted";
            this.radHorizontalGridLinesDotted.TabIndex = 25;
            this.radHorizontalGridLinesDotted.CheckedChanged += new System.EventHandler(this.radHorizontalGridLinesDotted_CheckedChanged);
            // 
            // radHorizontalGridLinesDashDotDot
            // 
            this.radHorizontalGridLinesDashDotDot.Location = new System.Drawing.Point(128, 48);
            this.radHorizontalGridLinesDashDotDot.Name = "radHorizontalGridLinesDashDotDot";
            this.radHorizontalGridLinesDashDotDot.TabIndex = 24;
            this.radHorizontalGridLinesDashDotDot.CheckedChanged += new System.EventHandler(this.radHorizontalGridLinesDashDotDot_CheckedChanged);
            // 
            // radHorizontalGridLinesDashDot
            // 
            this.radHorizontalGridLinesDashDot.Location = new System.Drawing.Point(16, 48);
            this.radHorizontalGridLinesDashDot.Name = "radHorizontalGridLinesDashDot";
            this.radHorizontalGridLinesDashDot.TabIndex = 23;
            this.radHorizontalGridLinesDashDot.CheckedChanged += new System.EventHandler(this.radHorizontalGridLinesDashDot_CheckedChanged);
            // 
            // radHorizontalGridLinesDashed
            // 
            this.radHorizontalGridLinesDashed.Location = new System.Drawing.Point(16, 24);
            this.radHorizontalGridLinesDashed.Name = "radHorizontalGridLinesDashed";
            this.radHorizontalGridLinesDashed.TabIndex = 22;
            this.radHorizontalGridLinesDashed.CheckedChanged += new System.EventHandler(this.radHorizontalGridLinesDashed_CheckedChanged);
            // 
            // pnlHorizontalLines
            // 
            this.pnlHorizontalLines.Controls.Add(this.usrColourHorizontalLines);
            this.pnlHorizontalLines.Controls.Add(this.lblHorizontalLinesColour);
            this.pnlHorizontalLines.Controls.Add(this.lblHorizontalLinesStyle);
            this.pnlHorizontalLines.Controls.Add(this.radHorizontalGridLinesNone);
            this.pnlHorizontalLines.Controls.Add(this.radHorizontalGridLinesSolid);
            this.pnlHorizontalLines.Controls.Add(this.radHorizontalGridLinesDotted);
            this.pnlHorizontalLines.Controls.Add(this.radHorizontalGridLinesDashDotDot);
            this.pnlHorizontalLines.Controls.Add(this.radHorizontalGridLinesDashDot);
            this.pnlHorizontalLines.Controls.Add(this.radHorizontalGridLinesDashed);
            this.pnlHorizontalLines.Location = new System.Drawing.Point(16, 24);
            this.pnlHorizontalLines.Name = "pnlHorizontalLines";
            this.pnlHorizontalLines.Size = new System.Drawing.Size(504, 98);
            this.pnlHorizontalLines.TabIndex = 22;
            this.pnlHorizontalLines.Text = "Horizontal Lines";
            // 
            // usrColourHorizontalLines
            // 
            this.usrColourHorizontalLines.Location = new System.Drawing.Point(270, 22);
            this.usrColourHorizontalLines.Name = "usrColourHorizontalLines";
            this.usrColourHorizontalLines.SelectedColour = System.Drawing.Color.Empty;
            this.usrColourHorizontalLines.Size = new System.Drawing.Size(160, 32);
            this.usrColourHorizontalLines.TabIndex = 28;
            this.usrColourHorizontalLines.OnColourValueChanged += new System.EventHandler(this.usrColourHorizontalLines_OnColourValueChanged);
            // 
            // lblHorizontalLinesColour
            // 
            this.lblHorizontalLinesColour.Location = new System.Drawing.Point(262, 0);
            this.lblHorizontalLinesColour.Name = "lblHorizontalLinesColour";
            this.lblHorizontalLinesColour.Size = new System.Drawing.Size(100, 16);
            this.lblHorizontalLinesColour.TabIndex = 30;
            this.lblHorizontalLinesColour.Text = "Colour";
            this.lblHorizontalLinesColour.Click += new System.EventHandler(this.lblHorizontalLinesColour_Click);
            // 
            // lblHorizontalLinesStyle
            // 
            this.lblHorizontalLinesStyle.Location = new System.Drawing.Point(0, 0);
            this.lblHorizontalLinesStyle.Name = "lblHorizontalLinesStyle";
            this.lblHorizontalLinesStyle.Size = new System.Drawing.Size(100, 16);
            this.lblHorizontalLinesStyle.TabIndex = 29;
            this.lblHorizontalLinesStyle.Text = "Style";
            // 
            // pnlVerticalLines
            // 
            this.pnlVerticalLines.Controls.Add(this.usrColourVerticalLines);
            this.pnlVerticalLines.Controls.Add(this.lblVerticalLinesColour);
            this.pnlVerticalLines.Controls.Add(this.lblVerticalLinesStyle);
            this.pnlVerticalLines.Controls.Add(this.radVerticalGridLinesDashed);
            this.pnlVerticalLines.Controls.Add(this.radVerticalGridLinesDashDot);
            this.pnlVerticalLines.Controls.Add(this.radVerticalGridLinesDashDotDot);
            this.pnlVerticalLines.Controls.Add(this.radVerticalGridLinesDotted);
            this.pnlVerticalLines.Controls.Add(this.radVerticalGridLinesSolid);
            this.pnlVerticalLines.Controls.Add(this.radVerticalGridLinesNone);
            this.pnlVerticalLines.Location = new System.Drawing.Point(16, 154);
            this.pnlVerticalLines.Name = "pnlVerticalLines";
            this.pnlVerticalLines.Size = new System.Drawing.Size(504, 98);
            this.pnlVerticalLines.TabIndex = 23;
            this.pnlVerticalLines.Text = "Vertical Lines";
            // 
            // usrColourVerticalLines
            // 
            this.usrColourVerticalLines.Location = new System.Drawing.Point(270, 22);
            this.usrColourVerticalLines.Name = "usrColourVerticalLines";
            this.usrColourVerticalLines.SelectedColour = System.Drawing.Color.Empty;
            this.usrColourVerticalLines.Size = new System.Drawing.Size(160, 32);
            this.usrColourVerticalLines.TabIndex = 30;
            this.usrColourVerticalLines.OnColourValueChanged += new System.EventHandler(this.usrColourVerticalLines_OnColourValueChanged);
            // 
            // lblVerticalLinesColour
            // 
            this.lblVerticalLinesColour.Location = new System.Drawing.Point(262, 0);
            this.lblVerticalLinesColour.Name = "lblVerticalLinesColour";
            this.lblVerticalLinesColour.Size = new System.Drawing.Size(100, 16);
            this.lblVerticalLinesColour.TabIndex = 21;
            this.lblVerticalLinesColour.Text = "Colour";
            // 
            // lblVerticalLinesStyle
            // 
            this.lblVerticalLinesStyle.Location = new System.Drawing.Point(0, 0);
            this.lblVerticalLinesStyle.Name = "lblVerticalLinesStyle";
            this.lblVerticalLinesStyle.Size = new System.Drawing.Size(100, 16);
            this.lblVerticalLinesStyle.TabIndex = 20;
            this.lblVerticalLinesStyle.Text = "Style";
            // 
            // pnlGeneral
            // 
            this.pnlGeneral.Controls.Add(this.lblExtendPage);
            this.pnlGeneral.Controls.Add(this.radExtendAll);
            this.pnlGeneral.Controls.Add(this.radExtendFirst);
            this.pnlGeneral.Location = new System.Drawing.Point(16, 284);
            this.pnlGeneral.Name = "pnlGeneral";
            this.pnlGeneral.Size = new System.Drawing.Size(498, 58);
            this.pnlGeneral.TabIndex = 21;
            this.pnlGeneral.Text = "General";
            // 
            // lblExtendPage
            // 
            this.lblExtendPage.Location = new System.Drawing.Point(0, 0);
            this.lblExtendPage.Name = "lblExtendPage";
            this.lblExtendPage.Size = new System.Drawing.Size(494, 32);
            this.lblExtendPage.TabIndex = 25;
            this.lblExtendPage.Text = "Extend Page";
            // 
            // radExtendAll
            // 
            this.radExtendAll.Location = new System.Drawing.Point(144, 32);
            this.radExtendAll.Name = "radExtendAll";
            this.radExtendAll.Size = new System.Drawing.Size(200, 24);
            this.radExtendAll.TabIndex = 23;
            this.radExtendAll.Text = "All Timeline Pages";
            this.radExtendAll.CheckedChanged += new System.EventHandler(this.radExtendAll_CheckedChanged);
            // 
            // radExtendFirst
            // 
            this.radExtendFirst.Location = new System.Drawing.Point(0, 32);
            this.radExtendFirst.Name = "radExtendFirst";
            this.radExtendFirst.Size = new System.Drawing.Size(128, 24);
            this.radExtendFirst.TabIndex = 22;
            this.radExtendFirst.Text = "First Timeline Page";
            this.radExtendFirst.CheckedChanged += new System.EventHandler(this.radExtendFirst_CheckedChanged);
            // 
            // lblHorizontal
            // 
            this.lblHorizontal.Location = new System.Drawing.Point(8, 0);
            this.lblHorizontal.Name = "lblHorizontal";
            this.lblHorizontal.Size = new System.Drawing.Size(512, 16);
            this.lblHorizontal.TabIndex = 24;
            // 
            // lblVertical
            // 
            this.lblVertical.Location = new System.Drawing.Point(8, 130);
            this.lblVertical.Name = "lblVertical";
            this.lblVertical.Size = new System.Drawing.Size(512, 16);
            this.lblVertical.TabIndex = 25;
            // 
            // lblGeneral
            // 
            this.lblGeneral.Location = new System.Drawing.Point(8, 260);
            this.lblGeneral.Name = "lblGeneral";
            this.lblGeneral.Size = new System.Drawing.Size(512, 16);
            this.lblGeneral.TabIndex = 26;
            // 
            // TimelineControlFormatGridsPage
            // 
            this.Controls.Add(this.lblGeneral);
            this.Controls.Add(this.lblVertical);
            this.Controls.Add(this.lblHorizontal);
            this.Controls.Add(this.pnlGeneral);
            this.Controls.Add(this.pnlVerticalLines);
            this.Controls.Add(this.pnlHorizontalLines);
            this.Name = "TimelineControlFormatGridsPage";
            this.Size = new System.Drawing.Size(528, 456);
            this.pnlHorizontalLines.ResumeLayout(false);
            this.pnlVerticalLines.ResumeLayout(false);
            this.pnlGeneral.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// This handler and the others below it call OnChanged for every CheckedChanged, including
        /// the one raised by the button being unchecked. A single click therefore produces two
        /// calls.
        /// </summary>
        private void radHorizontalGridLinesDashed_CheckedChanged(object sender, EventArgs e)
        {
			OnChanged();
        }

        private void radHorizontalGridLinesDotted_CheckedChanged(object sender, EventArgs e)
        {
			OnChanged();        
        }

        private void radHorizontalGridLinesSolid_CheckedChanged(object sender, EventArgs e)
        {
			OnChanged();        
        }

        private void radHorizontalGridLinesDashDot_CheckedChanged(object sender, EventArgs e)
        {
			OnChanged();        
        }

        private void radHorizontalGridLinesDashDotDot_CheckedChanged(object sender, EventArgs e)
        {
			OnChanged();        
        }

        private void radHorizontalGridLinesNone_CheckedChanged(object sender, EventArgs e)
        {
			OnChanged();        
        }

        /// <summary>
        /// This passes picker changes to OnChanged. The pen rebuild and Dirty flag are handled
        /// separately by HorizontalColourChanged.
        /// </summary>
        private void usrColourHorizontalLines_OnColourValueChanged(object sender, EventArgs e)
        {
			OnChanged();        
        }

        private void radVerticalGridLinesDashed_CheckedChanged(object sender, EventArgs e)
        {
			OnChanged();        
        }

        private void radVerticalGridLinesDotted_CheckedChanged(object sender, EventArgs e)
        {
			OnChanged();        
        }

        private void radVerticalGridLinesSolid_CheckedChanged(object sender, EventArgs e)
        {
			OnChanged();        
        }

        private void radVerticalGridLinesDashDot_CheckedChanged(object sender, EventArgs e)
        {
			OnChanged();        
        }

        private void radVerticalGridLinesDashDotDot_CheckedChanged(object sender, EventArgs e)
        {
			OnChanged();        
        }

        private void radVerticalGridLinesNone_CheckedChanged(object sender, EventArgs e)
        {
			OnChanged();        
        }

        /// <summary>
        /// This vertical counterpart passes the change to OnChanged, while VerticalColourChanged
        /// rebuilds the pen and repaints the samples.
        /// </summary>
        private void usrColourVerticalLines_OnColourValueChanged(object sender, EventArgs e)
        {
			OnChanged();        
        }

		/// <summary>
		/// This is called when either extend button changes. SaveChanges always records the checked
		/// extend button, whether or not it changed.
		/// </summary>
		private void radExtendFirst_CheckedChanged(object sender, System.EventArgs e)
		{
			OnChanged();
		}


		private void radExtendAll_CheckedChanged(object sender, System.EventArgs e)
		{
			OnChanged();
		}

        private void lblHorizontalLinesColour_Click(object sender, EventArgs e)
        {

        }
	}
}
