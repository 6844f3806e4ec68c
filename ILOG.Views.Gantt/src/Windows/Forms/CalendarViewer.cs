/*
 * Draws a month calendar control: a centered month title, a row of weekday initials, and a
 * six-by-seven grid of days starting at the week that contains FirstVisibleDate, with each day
 * shaded by the assigned WorkCalendar's working state. A left click on the header selects a whole
 * weekday, and pressing and dragging over days of the displayed month selects a run of consecutive
 * days. A period selection is stored as row/column cell coordinates relative to the grid's first
 * cell and turned into dates through GetDate, so its meaning depends on FirstVisibleDate. Changing
 * FirstVisibleDate through the scrollbar, the mouse wheel or the property resynchronizes the
 * scrollbar, clips the period to the displayed month and repaints. Both events are kept in the
 * Control's Events list under static key objects and raised through FireEvent.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;

namespace ILOG.Views.Gantt.Windows.Forms
{
    /// <summary>
    /// The CalendarViewer lets you select one single or several consecutive days or let you
    /// select a specific day of the week.
    /// </summary>
    internal class CalendarViewer : Control
    {
        /// <summary>
        /// Gets/Sets the calendar that is displayed.
        /// </summary>
        public WorkCalendar Calendar
        {
            get
            {
                return calendar;
            }
            set
            {
                // A null value is rejected before any state changes.
                if (value == null)
                {
                    throw new ArgumentException("calendar cannot be null");
                }
                // Assigning the instance already shown does nothing; otherwise the Changed handler
                // moves from the old calendar to the new one, so only the displayed calendar's
                // changes trigger repaints.
                if (calendar != value)
                {
                    if (calendar != null)
                    {
                        calendar.Changed -= new EventHandler(OnCalendarChanged);
                    }
                    calendar = value;
                    if (calendar != null)
                    {
                        calendar.Changed += new EventHandler(OnCalendarChanged);
                    }

                    // A different calendar discards any selection, and SelectionChanged is raised
                    // after the type is reset so listeners see SelectionType.None.
                    _selectionType = SelectionType.None;
                    Invalidate();
                    OnSelectionChanged(EventArgs.Empty);
                }
            }
        }

        // Internal handler for calendar changes
        void OnCalendarChanged(object sender, EventArgs e)
        {
            // Only repaints; the selection is kept because it is stored as grid coordinates and
            // not as calendar content.
            Invalidate();
        }

        // The centralized method to fire an event given the event ID stored 
        // in the static member list of each event for this class.
        void FireEvent(object key, EventArgs e)
        {
            // The handler is looked up by its static key object; with no subscribers the lookup
            // yields null and nothing is raised.
            EventHandler handler = (EventHandler)Events[key];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <include file='doc/Gantt.Doc/Guide/DotNet/CalendarViewer.xml' path='doc/CreateParams/*'/>
        /// <summary>
        /// <para>Overridden to give an opportunity to specify with the control wanted styles.</para>
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;

                // The border is applied as Win32 window style flags whenever creation parameters
                // are read; BorderStyle.None adds neither flag.
                switch (_borderStyle)
                {
                    case BorderStyle.Fixed3D:
                        cp.ExStyle |= WS_EX_CLIENTEDGE;
                        break;
                    case BorderStyle.FixedSingle:
                        cp.Style |= WS_BORDER;
                        break;
                }

                return cp;
            }
        }

        /// <include file='doc/Gantt.Doc/Guide/DotNet/CalendarViewer.xml' path='doc/BorderStyle/*'/>
        /// <summary>
        /// <para>Gets/Sets the border style for the control.</para>
        /// </summary>
        /// <value>
        /// <para>A member of the BorderStyle enumeration matching the border style of the CalendarViewer.</para>
        /// </value>
        /// <event cref='BorderStyleChanged'/>
        /// <seealso cref='OnBorderStyleChanged'/>
        [Category("Appearance")]
        [Description("The border style of the control.")]
        [Localizable(true)]
        [DefaultValue(BorderStyle.Fixed3D)]
        public BorderStyle BorderStyle
        {
            set
            {
                // UpdateStyles makes the new CreateParams take effect on the existing window, and
                // the scrollbar is laid out again because a border changes the client size.
                if (_borderStyle != value)
                {
                    _borderStyle = value;
                    UpdateStyles();
                    LayoutScrollBars();
                    Invalidate();

                    OnBorderStyleChanged(EventArgs.Empty);
                }
            }
            get
            {

                return _borderStyle;
            }
        }

        /// <include file='doc/Gantt.Doc/Guide/DotNet/CalendarViewer.xml' path='doc/BorderStyleChanged/*'/>
        /// <summary>
        /// <para>Occurs when the BorderStyle property is changed on the control.</para>
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the BorderStyle property is changed on the control.")]
        public event EventHandler BorderStyleChanged
        {
            add { Events.AddHandler(EventBorderStyleChanged, value); }
            remove { Events.RemoveHandler(EventBorderStyleChanged, value); }
        }

        /// <include file='doc/Gantt.Doc/Guide/DotNet/CalendarViewer.xml' path='doc/OnBorderStyleChanged/*'/>
        /// <summary>
        /// <para>Notifies the control when the border style changes.</para>
        /// </summary>
        /// <seealso cref='BorderStyleChanged'/>
        protected virtual void OnBorderStyleChanged(EventArgs e)
        {
            // Raised only from the BorderStyle setter, and only when the value actually changes.
            FireEvent(EventBorderStyleChanged, e);
        }

        /// <summary>
        /// If the RightToLeft language setting is <b>Yes</b>, the alignment of the visible elements in the control are reversed.
        /// </summary>
        public override RightToLeft RightToLeft
        {
            set
            {
                // The scrollbar is moved at once because LayoutScrollBars places it on the left
                // edge for right-to-left and on the right edge otherwise.
                base.RightToLeft = value;
                LayoutScrollBars();
            }
        }

        bool IsRightToLeft()
        {
            return RightToLeft == RightToLeft.Yes;
        }

        /// <summary>
        /// The scrollbar position is the number of days from _minScrollValue to FirstVisibleDate.
        /// The origin only moves backward, so reaching an earlier date than before makes that date
        /// position 0, and Maximum grows to make room for later dates. Example: origin on the 1st
        /// of a month and FirstVisibleDate 59 days later gives d = 59; Maximum is raised to 60 if
        /// it was smaller, and Value becomes 59.
        /// </summary>
        void UpdateVerticalScroll()
        {
            if (_minScrollValue > FirstVisibleDate)
            {
                _minScrollValue = FirstVisibleDate;
            }
            int d = (FirstVisibleDate - _minScrollValue).Days;
            if (d > _vScrollBar.Maximum)
            {
                _vScrollBar.Maximum = d+1;
            }
            _vScrollBar.Value = d;
        }

        void HandleVerticalScrollBarScroll(object sender, ScrollEventArgs e)
        {
            DoVerticalScroll(e.Type);
        }

        /// <summary>
        /// Small and large steps both move exactly one month. ThumbTrack maps the thumb back to a
        /// date as _minScrollValue plus Value days, the inverse of UpdateVerticalScroll. Other
        /// event types such as EndScroll leave the date alone. Setting FirstVisibleDate calls
        /// UpdateVerticalScroll in turn, which snaps Value back to the new date.
        /// </summary>
        void DoVerticalScroll(ScrollEventType type)
        {
            switch (type)
            {
                case ScrollEventType.SmallIncrement:
                case ScrollEventType.LargeIncrement:
                    FirstVisibleDate = FirstVisibleDate.AddMonths(1);
                    break;
                case ScrollEventType.SmallDecrement:
                case ScrollEventType.LargeDecrement:
                    FirstVisibleDate = FirstVisibleDate.AddMonths(-1);
                    break;
                case ScrollEventType.ThumbTrack:
                    {
                        FirstVisibleDate = _minScrollValue.AddDays(_vScrollBar.Value);
                        break;
                    }
                default:
                    break;
            }
        }

        // Lays out the scrollbars within the CalendarViewer
        void LayoutScrollBars()
        {
            // Layout waits until both the scrollbar and the window handle exist; OnCreateControl
            // calls this again once the handle is there.
            if (_vScrollBar == null || !IsHandleCreated)
            {
                return;
            }
            Size clientSize = ClientSize;
            _vScrollBar.SuspendLayout();

            if (!IsRightToLeft())
            {
                // The scrollbar sits flush against the scrollbar side and spans the full client
                // height; GetDrawingRegion reserves the same width on that same side.
                _vScrollBar.Location = new Point(clientSize.Width - SystemInformation.VerticalScrollBarWidth, 0);
            }
            else
            {
                _vScrollBar.Location = new Point(0, 0);
            }
            _vScrollBar.Height = Math.Max(0, clientSize.Height);
            _vScrollBar.ResumeLayout();
        }

        /// <summary>
        /// Handles <see cref="Control.SetBoundsCore"/>
        /// </summary>
        /// <param name="x">see <see cref="Control.SetBoundsCore"/></param>
        /// <param name="y">see <see cref="Control.SetBoundsCore"/></param>
        /// <param name="width">see <see cref="Control.SetBoundsCore"/></param>
        /// <param name="height">see <see cref="Control.SetBoundsCore"/></param>
        /// <param name="specified">see <see cref="Control.SetBoundsCore"/></param>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Every bounds change repositions the scrollbar, because its location depends on the
            // client width.
            base.SetBoundsCore(x, y, width, height, specified);
            LayoutScrollBars();
        }

        /// <summary>
        /// The same system metric sizes the scrollbar and sets the space GetDrawingRegion keeps
        /// free for it, so the two stay in step.
        /// </summary>
        int VScrollBarWidth
        {
            get
            {
                return SystemInformation.VerticalScrollBarWidth;
            }
        }

        /// <summary>
        /// Handles <see cref="Control.OnCreateControl"/>
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // The scrollbar width is taken from the system metric once the control has been
            // created, before the first layout.
            _vScrollBar.Width = VScrollBarWidth;
            LayoutScrollBars();
        }

        // Mouse handling
        /// <summary>
        /// Overridden to handle mouse wheel events
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // Wheel down (negative Delta) moves one month forward and wheel up one month back;
            // each notification moves one month whatever the size of Delta.
            if (e.Delta < 0)
            {
                FirstVisibleDate = FirstVisibleDate.AddMonths(1);
            }
            else
            {
                FirstVisibleDate = FirstVisibleDate.AddMonths(-1);
            }
        }

        /// <summary>
        /// Overridden for mouse handling
        /// </summary>
        /// <param name="e">see <see cref="Control.OnMouseUp"/></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Releasing the button ends a drag, and only then is SelectionChanged raised;
            // StartSelection and ExtendSelection only repaint.
            if (_dragSelection)
            {
                EndSelection();
            }
        }

        /// <summary>
        /// Overridden for mouse handling
        /// </summary>
        /// <param name="e">see <see cref="Control.OnMouseDown"/></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Focus is requested first; if the control could not take focus, the click is ignored
            // entirely.
            Focus();
            if (!Focused)
            {
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                Rectangle headerRegion = GetHeaderRegion();
                if (headerRegion.Contains(e.X, e.Y))
                {
                    // The column index comes from the x offset divided by the cell width and is
                    // rotated by the culture's first day of week. Example: with Monday (1) first,
                    // a click in column index 2 gives (1 + 2) % 7 = 3, Wednesday.
                    int cellWidth = headerRegion.Width / 7;
                    DayOfWeek firstDayOfWeek = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
                    DayOfWeek day = (DayOfWeek)(((int)firstDayOfWeek + (e.X - headerRegion.X) / cellWidth) % 7);
                    SelectDayOfWeek(day);
                }

                // The grid starts right below the header band, so at most one of the two hit tests
                // succeeds. Only days of the displayed month can start a selection; leading and
                // trailing days from neighboring months are ignored.
                Rectangle calRegion = GetCalendarRegion();
                if (calRegion.Contains(e.X, e.Y))
                {
                    int cellWidth = calRegion.Width / 7;
                    int cellHeight = calRegion.Height / 6;
                    int column = (e.X - calRegion.X) / cellWidth;
                    int row = (e.Y - calRegion.Y) / cellHeight;
                    int month = GetDate(row, column).Month;
                    if (month == FirstVisibleDate.Month)
                    {
                        StartSelection(row, column);
                    }
                }
            }
        }

        /// <summary>
        /// Overridden for mouse handling
        /// </summary>
        /// <param name="e">see <see cref="Control.OnMouseMove"/></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // While dragging, moving over a day of the displayed month extends the selection;
            // moving outside the grid or over days of other months leaves it unchanged.
            if (_dragSelection)
            {
                Rectangle calRegion = GetCalendarRegion();
                if (calRegion.Contains(e.X, e.Y))
                {
                    int cellWidth = calRegion.Width / 7;
                    int cellHeight = calRegion.Height / 6;
                    int column = (e.X - calRegion.X) / cellWidth;
                    int row = (e.Y - calRegion.Y) / cellHeight;
                    int month = GetDate(row, column).Month;
                    if (month == FirstVisibleDate.Month)
                    {
                        ExtendSelection(row, column);
                    }
                }
            }
        }

        #region Drawing

        /// <summary>
        /// Overridden to force a redraw when the input focus is lost, because the currently
        /// selected dates are no longer displayed as selected.
        /// </summary>
        /// <param name="e">see <see cref="Control.OnLostFocus"/></param>
        protected override void OnLostFocus(EventArgs e)
        {
            // DrawCell frames the anchor cell only while the control has focus, so a focus change
            // alters how the anchor looks.
            Invalidate();
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Overridden to force a redraw when input focus is gained, because the currently
        /// selected dates will be displayed as selected once again.
        /// </summary>
        /// <param name="e">see <see cref="Control.OnGotFocus"/></param>
        protected override void OnGotFocus(EventArgs e)
        {
            Invalidate();
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Overridden for drawing.
        /// </summary>
        /// <param name="e">see <see cref="Control.OnPaint"/></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The month title goes at the top first, and the grid is drawn below it in the area
            // GetDrawingRegion keeps free under one font height.
            PaintMonth(e.Graphics);
            PaintDays(e.Graphics);
        }

        void DrawHead(Graphics g, DayOfWeek dow, Rectangle r)
        {
            StringFormat sf = new StringFormat();
            Font font = Font;
            sf.Alignment = StringAlignment.Center;
            // The label is the first character of the culture's abbreviated day name, uppercased;
            // AbbreviatedDayNames is indexed by the DayOfWeek value, with Sunday at 0. Days that
            // are not default working days get BoldFont, which is bold and underlined.
            string txt = CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames[(int)dow].Substring(0, 1).ToUpper();
            if (calendar != null)
            {
                if (!calendar.IsDefaultWorkingDay(dow))
                {
                    font = BoldFont;
                }
            }
            g.DrawString(txt, font, SystemBrushes.ControlText, r, sf);
            sf.Dispose();
        }

        void DrawCell(Graphics g, DateTime time, Rectangle r)
        {
            // With no calendar the cells are left unpainted and get no numbers, though the headers
            // and grid lines are still drawn.
            if (calendar == null)
            {
                return;
            }
            time = time.Date;
            bool selected = IsSelected(time);

            // Days outside the displayed month get no number. They are highlighted only under a
            // day-of-week selection, so the whole column looks selected; otherwise they get the
            // plain window color.
            if (time.Month != FirstVisibleDate.Month)
            {
                if (SelectionType == SelectionType.DayOfWeek && time.DayOfWeek == SelectedDayOfWeek)
                {
                    g.FillRectangle(SystemBrushes.Highlight, r);
                }
                else
                {
                    g.FillRectangle(SystemBrushes.Window, r);
                }
                return;
            }

            // The focused anchor keeps its working-day shading and gets a double highlight frame.
            // Every other selected day, and the anchor when the control is unfocused, gets a
            // highlight fill with the number in highlight text.
            if (selected)
            {
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                if (IsSelectionAnchor(time) && Focused)
                {
                    // This shading rule matches the unselected branch: a working day with standard
                    // times gets the window color, a working day with other times gets a dark
                    // diagonal hatch, and a non-working day gets ControlDark.
                    if (calendar.IsWorkingDay(time))
                    {
                        if (calendar.HasStandardWorkingTimes(time))
                        {
                            g.FillRectangle(SystemBrushes.Window, r);
                        }
                        else
                        {
                            HatchBrush hb = new HatchBrush(HatchStyle.DarkDownwardDiagonal,
                                                           SystemColors.ControlDark,
                                                           SystemColors.Window);
                            g.FillRectangle(hb, r);
                            hb.Dispose();
                        }
                    }
                    else
                    {
                        g.FillRectangle(SystemBrushes.ControlDark, r);
                    }
                    // The frame shrinks by one pixel in each direction because DrawRectangle with
                    // a one-pixel pen covers width + 1 and height + 1 pixels. The second frame,
                    // inset one more pixel, makes the border two pixels thick inside the cell.
                    Rectangle frame = r;
                    frame.Width -= 1;
                    frame.Height -= 1;
                    g.DrawRectangle(SystemPens.Highlight, frame);
                    frame.Inflate(-1, -1);
                    g.DrawRectangle(SystemPens.Highlight, frame);
                    Font font = Font;
                    // Days for which IsModifiedPeriod is false get the bold underlined font; the
                    // others get the regular font.
                    if (!calendar.IsModifiedPeriod(time))
                    {
                        font = BoldFont;
                    }
                    g.DrawString(time.Day.ToString(),
                                 font,
                                 SystemBrushes.WindowText,
                                 r,
                                 sf);
                }
                else
                {
                    g.FillRectangle(SystemBrushes.Highlight, r);
                    g.DrawString(time.Day.ToString(),
                                 Font,
                                 SystemBrushes.HighlightText,
                                 r,
                                 sf);
                }
                sf.Dispose();
            }
            else // Not selected
            {

                if (calendar.IsWorkingDay(time))
                {
                    if (calendar.HasStandardWorkingTimes(time))
                    {
                        g.FillRectangle(SystemBrushes.Window, r);
                    }
                    else
                    {
                        HatchBrush hb = new HatchBrush(HatchStyle.DarkDownwardDiagonal,
                                                       SystemColors.ControlDark,
                                                       SystemColors.Window);
                        g.FillRectangle(hb, r);
                        hb.Dispose();
                    }
                }
                else {
                    g.FillRectangle(SystemBrushes.ControlDark, r);
                }
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                Font font = Font;
                if (!calendar.IsModifiedPeriod(time))
                {
                    font = BoldFont;
                }
                g.DrawString(time.Day.ToString(), font,
                             SystemBrushes.WindowText,
                             r,
                             sf);
                sf.Dispose();
            }
        }

        /// <summary>
        /// Handles painting of the current month name
        /// </summary>
        void PaintMonth(Graphics g)
        {
            // The title uses the current culture's "MMMM yyyy" format and is centered with half
            // the spare width; the spare width is clamped at zero, so text too long to fit starts
            // at the left edge. Example: client width 200 and text width 120 give x = 40.
            string txt = FirstVisibleDate.ToString("MMMM yyyy");
            float wid = Math.Max(0, ClientRectangle.Width - g.MeasureString(txt, Font).Width);
            g.DrawString(txt, Font, SystemBrushes.ControlText, wid / 2, 0);
        }

        /// <summary>
        /// One pixel is kept on the left and the scrollbar width on the scrollbar side, and the
        /// height loses one pixel so the outer rectangle's bottom edge stays inside. The width is
        /// then trimmed to a multiple of 7 and the grid part of the height to a multiple of 6, so
        /// cells divide evenly. Example: width 300 becomes 294, giving 42-pixel cells; height 200
        /// with a 16-pixel header loses (184 % 6) = 4, giving 180 / 6 = 30-pixel rows.
        /// </summary>
        Rectangle GetDrawingRegion()
        {
            Rectangle r = ClientRectangle;
            r.Width -= 2 + VScrollBarWidth;
            r.X += IsRightToLeft() ? 1 + VScrollBarWidth : 1;
            r.Height -= 1;
            // Leave space for month string
            r.Height -= FontHeight;
            r.Y += FontHeight;
            int headerHeight = HeaderHeight;
            // Compensate for rounding errors
            r.Width = r.Width - (r.Width % 7);
            r.Height = r.Height - ((r.Height - headerHeight) % 6);
            return r;
        }

        int HeaderHeight
        {
            get
            {
                // The header row is one font height plus three pixels of padding.
                return FontHeight + 3;
            }
        }

        /// <summary>
        /// The grid region is the drawing region below the header band, and the header region is
        /// that band alone; they share X and width, so header columns line up with day columns.
        /// </summary>
        Rectangle GetCalendarRegion()
        {
            Rectangle calendarRegion = GetDrawingRegion();
            int headerHeight = HeaderHeight;
            calendarRegion.Height -= headerHeight;
            calendarRegion.Y += headerHeight;
            return calendarRegion;
        }

        Rectangle GetHeaderRegion()
        {
            Rectangle headerRegion = GetDrawingRegion();
            int headerHeight = HeaderHeight;
            headerRegion.Height = headerHeight;
            return headerRegion;
        }

        /// <summary>
        /// Handles painting of the calendar
        /// </summary>
        void PaintDays(Graphics g)
        {
            // This method is convoluted due to rounding issues. 
            Rectangle r = GetDrawingRegion();
            // The outer border and the header separator come first, then seven headers, then 42
            // cells, then six inner vertical lines across the full height and five inner
            // horizontal lines within the grid only. Each cell rectangle starts one pixel past its
            // grid line and is one pixel narrower, so the fill leaves the line's pixel row and
            // column alone.
            Rectangle calendarRegion = GetCalendarRegion();
            int headerHeight = HeaderHeight;
            g.DrawRectangle(SystemPens.ControlText, r);

            g.DrawLine(SystemPens.ControlText,
                       r.X, r.Y + headerHeight, r.Right, r.Y + headerHeight);

            // Compute exact size of the cells
            int cellWidth = calendarRegion.Width / 7;
            int cellHeight = calendarRegion.Height / 6;

            // Offset for drawing grid lines
            int xoffset = calendarRegion.X;
            
            // Paint the 7 days of the week at the top
            DayOfWeek dow = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            for (int i = 0; i < 7; i++)
            {
                DrawHead(g, dow,
                         new Rectangle(xoffset + 1,
                                       r.Y + 1,
                                       cellWidth - 1,
                                       headerHeight - 1));
                // After Saturday (6) the value wraps to Sunday (0).
                dow = (DayOfWeek)(((int)dow + 1) % 7);
                xoffset += cellWidth;
            }

            // Do all cells
            int yoffset = calendarRegion.Y;
            // The grid always starts at the week containing FirstVisibleDate, and only dates in
            // FirstVisibleDate's month get numbers; six rows of seven days cover any month whose
            // first day falls in the first row.
            DateTime time = ToFirstDayOfWeek(FirstVisibleDate);
            for (int i = 0; i < 6; i++)
            {
                xoffset = calendarRegion.X;
                for (int j = 0; j < 7; j++)
                {
                    DrawCell(g, time,
                             new Rectangle(xoffset + 1,
                                           yoffset + 1,
                                           cellWidth - 1,
                                           cellHeight - 1));
                    time = time.AddDays(1);
                    xoffset += cellWidth;
                }
                yoffset += cellHeight;
            }

            // Draw the vertical grid
            xoffset = calendarRegion.X + cellWidth;
            for (int i = 0; i < 6; i++)
            {
                g.DrawLine(SystemPens.ControlText,
                           xoffset, r.Y, xoffset, r.Bottom);
                xoffset += cellWidth;
            }

            // Draw the horizontal grid
            yoffset = calendarRegion.Y + cellHeight;
            for (int i = 0; i < 5; i++)
            {
                g.DrawLine(SystemPens.ControlText,
                           calendarRegion.X, yoffset,
                           calendarRegion.Right, yoffset);
                yoffset += cellHeight;
            }
        }

        #endregion

        #region Selection

        /// <summary>
        /// Returns the kind of the current selection: none, a day of week or
        /// a period of days.
        /// </summary>
        public SelectionType SelectionType
        {
            get
            {
                return _selectionType;
            }
        }

        /// <summary>
        /// Gets the day of week currently selected. This applies only when the
        /// selection type is <see cref="SelectionType.DayOfWeek"/>. Otherwise, the
        /// return value is undefined.
        /// </summary>
        /// <seealso cref="SelectionChanged"/>
        /// <seealso cref="SelectionType"/>
        public DayOfWeek SelectedDayOfWeek
        {
            get
            {
                return _selectedDay;
            }
        }

        /// <include file='doc/Gantt.Doc/Guide/DotNet/CalendarViewer.xml' path='doc/SelectionChanged/*'/>
        /// <summary>
        /// <para>Occurs when the selection changes.</para>
        /// </summary>
        [Category("Property Changed")]
        public event EventHandler SelectionChanged
        {
            add { Events.AddHandler(EventSelectionChanged, value); }
            remove { Events.RemoveHandler(EventSelectionChanged, value); }
        }

        /// <include file='doc/Gantt.Doc/Guide/DotNet/CalendarViewer.xml' path='doc/OnSelectionChanged/*'/>
        /// <summary>
        /// <para>Notifies the control when the selection has changed.</para>
        /// </summary>
        /// <seealso cref='SelectionChanged'/>
        protected virtual void OnSelectionChanged(EventArgs e)
        {
            FireEvent(EventSelectionChanged, e);
        }
        #endregion

        #region Private methods and members

        /// <summary>
        /// A weekday selection replaces a period selection. The period coordinates are left as they
        /// are, but they are ignored once the type changes. The event is raised at once, not on
        /// mouse up.
        /// </summary>
        void SelectDayOfWeek(DayOfWeek day)
        {
            _selectedDay = day;
            _selectionType = SelectionType.DayOfWeek;
            Invalidate();
            OnSelectionChanged(EventArgs.Empty);
        }

        void EndSelection()
        {
            _dragSelection = false;
            OnSelectionChanged(EventArgs.Empty);
        }

        /// <summary>
        /// A new period starts as a single cell that is at once anchor, start and end; no event is
        /// raised until the mouse button is released.
        /// </summary>
        void StartSelection(int row, int col)
        {
            _dragSelection = true;
            _selectionType = SelectionType.Period;
            _selectionAnchorRow = _startSelectionRow = _endSelectionRow = row;
            _selectionAnchorCol = _startSelectionCol = _endSelectionCol = col;
            Invalidate();
        }

        /// <summary>
        /// The anchor stays fixed. The dragged cell becomes the end when it comes after the anchor
        /// in reading order (a later row, or the same row at or right of the anchor column) and the
        /// start otherwise, so start never comes after end. Example: anchor (2,3) dragged to (1,5)
        /// gives start (1,5) and end (2,3).
        /// </summary>
        void ExtendSelection(int row, int col)
        {
            _selectionType = SelectionType.Period;

            bool isNormal = false;
            // Check whether this is a normal or reverse selection
            if (row == _selectionAnchorRow)
            {
                isNormal = (col >= _selectionAnchorCol);
            }
            else if (row > _selectionAnchorRow)
            {
                isNormal = true;
            }
            else
            {
                isNormal = false;
            }
            if (isNormal)
            {
                _startSelectionCol = _selectionAnchorCol;
                _startSelectionRow = _selectionAnchorRow;
                _endSelectionCol = col;
                _endSelectionRow = row;
            }
            else
            {
                _startSelectionCol = col;
                _startSelectionRow = row;
                _endSelectionCol = _selectionAnchorCol;
                _endSelectionRow = _selectionAnchorRow;
            }
            Invalidate();
        }

        /// <summary>
        /// The anchor date is computed from the current FirstVisibleDate; outside a period
        /// selection this throws.
        /// </summary>
        public DateTime GetSelectionAnchor()
        {
            if (SelectionType != SelectionType.Period)
            {
                throw new InvalidOperationException("no period selected");
            }
            return GetDate(_selectionAnchorRow, _selectionAnchorCol);
        }

        /// <summary>
        /// Both dates are inclusive, and from never comes after to because ExtendSelection orders
        /// them.
        /// </summary>
        public void GetSelectedPeriod(out DateTime from, out DateTime to)
        {

            if (SelectionType != SelectionType.Period)
            {
                throw new InvalidOperationException("no period selected");
            }
            from = GetDate(_startSelectionRow, _startSelectionCol);
            to = GetDate(_endSelectionRow, _endSelectionCol);
        }

        public bool IsSelectionAnchor(DateTime time)
        {
            
            if (SelectionType != SelectionType.Period)
            {
                return false;
            }

            // The date is turned into grid coordinates from whole days since the grid's first
            // cell. Example: 10 days later gives row 1, column 3.
            DateTime first = ToFirstDayOfWeek(FirstVisibleDate);
            TimeSpan ts = time - first;
            int row = ts.Days / 7;
            int col = ts.Days % 7;
            return row == _selectionAnchorRow && col == _selectionAnchorCol;
        }

        /// <summary>
        /// A weekday selection matches that weekday on any date, including days outside the
        /// displayed month.
        /// </summary>
        public bool IsSelected(DateTime time)
        {
            if (SelectionType == SelectionType.DayOfWeek)
            {
                return time.Date.DayOfWeek == SelectedDayOfWeek;
            }
            if (SelectionType == SelectionType.Period)
            {
                // For a period spanning several rows, a cell is selected if it is on the start row
                // at or right of the start column, on a row strictly between, or on the end row at
                // or left of the end column. Example: start (1,4) and end (3,2) include (1,5),
                // (2,0) and (3,2), but not (1,3) or (3,3).
                DateTime first = ToFirstDayOfWeek(FirstVisibleDate);
                TimeSpan ts = time - first;
                int row = ts.Days / 7;
                int col = ts.Days % 7;
                if (_startSelectionRow == _endSelectionRow)
                {
                    return row == _startSelectionRow &&
                           col >= _startSelectionCol &&
                           col <= _endSelectionCol;
                }
                else
                {
                    if (col < _startSelectionCol ||
                        row != _startSelectionRow)
                    {
                        if (row <= _startSelectionRow ||
                            row >= _endSelectionRow)
                        {
                            return col <= _endSelectionCol &&
                                   row == _endSelectionRow;
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Overridden to discard the cached bold font.
        /// </summary>
        /// <param name="e">see <see cref="Control.OnParentFontChanged"/></param>
        protected override void OnParentFontChanged(EventArgs e)
        {
            base.OnParentFontChanged(e);
            _boldFont = null;
        }

        /// <summary>
        /// Overridden to discard the cached bold font.
        /// </summary>
        /// <param name="e">see <see cref="Control.OnFontChanged"/></param>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            _boldFont = null;
        }

        // Creates bold font on demand
        Font BoldFont
        {
            get
            {
                // The font is built lazily from the current Font, with underline as well as bold,
                // and the font-changed overrides reset it.
                if (_boldFont == null)
                {
                    _boldFont = new Font(Font, FontStyle.Bold | FontStyle.Underline);
                }
                return _boldFont;
            }
        }

        // given a specific date, find the start of the week
        // containing that date.

        DateTime ToFirstDayOfWeek(DateTime d)
        {
            // delta is the number of days back to the week's first day, wrapped into 0..6.
            // Example: with Monday (1) first, a Sunday (0) gives -1, wrapped to 6, so the result
            // is the Monday six days earlier. The time of day is dropped.
            DayOfWeek firstDayOfWeek = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;

            if (d.DayOfWeek != firstDayOfWeek)
            {
                int delta = -(int)firstDayOfWeek + (int)d.DayOfWeek;
                if (delta < 0)
                {
                    delta = 7 + delta;
                }
                d = d.AddDays(-delta);
            }
            return d.Date;
        }

        /// <summary>
        /// This is the inverse of the coordinate computation in IsSelected: the date row * 7 + col
        /// days after the grid's first cell. Example: row 2, column 3 is 17 days after it.
        /// </summary>
        DateTime GetDate(int row, int col)
        {
            DateTime first = ToFirstDayOfWeek(FirstVisibleDate);
            int days = row * 7 + col;
            DateTime time = first.AddDays(days);
            return time;
        }

        /// <summary>
        /// Gets the first visible date in the widget.
        /// </summary>
        [Category("Appearance")]
        [Description("The first visible date.")]
        [Localizable(true)]
        public DateTime FirstVisibleDate
        {
            get
            {
                return _firstVisibleTime;
            }
            // There is no equality check: every assignment resyncs the scrollbar, clips the
            // selection, repaints, and raises SelectionChanged through NarrowSelection when a
            // period is selected.
            set
            {
                _firstVisibleTime = value;
                if (_vScrollBar != null)
                {
                    UpdateVerticalScroll();
                }
                NarrowSelection();
                Invalidate();
            }
        }

        /// <summary>
        /// Stored coordinates are relative to the grid, so after FirstVisibleDate moves they stand
        /// for other dates. Dates are recomputed with the new FirstVisibleDate and clipped to the
        /// range from FirstVisibleDate up to one month later. After clipping, the anchor moves to
        /// the new start if it was on the start, and to the new end otherwise.
        /// </summary>
        void NarrowSelection()
        {
            if (SelectionType != SelectionType.Period)
            {
                return;
            }
            DateTime start = GetDate(_startSelectionRow, _startSelectionCol);
            DateTime end = GetDate(_endSelectionRow, _endSelectionCol);
            DateTime anchor = GetDate(_selectionAnchorRow, _selectionAnchorCol);
            bool inverted = anchor == start;
            DateTime first = FirstVisibleDate;
            bool changed = false;

            // Remove selection if completely outside
            if (start >= first.AddMonths(1) || end < first)
            {
                _selectionType = SelectionType.None;
                OnSelectionChanged(EventArgs.Empty);
            }

            // Restrict to displayed
            if (start < first)
            {
                _startSelectionRow = 0;
                // The start is clipped to FirstVisibleDate's own cell: row 0, at a column equal to
                // the number of days since the start of its week.
                _startSelectionCol = (first - ToFirstDayOfWeek(first)).Days;
                changed = true;
            }
            if (end >= first.AddMonths(1))
            {
                // The end is clipped to the last day before first.AddMonths(1). Example: if
                // FirstVisibleDate is the 1st of a 31-day month falling on a Wednesday with
                // Sunday-first weeks, the grid starts 3 days earlier, so offset = 3 + 31 - 1 = 33,
                // giving row 4, column 5.
                int offset = (first.AddMonths(1) - ToFirstDayOfWeek(first)).Days - 1;
                _endSelectionRow = offset / 7;
                _endSelectionCol = offset % 7;
                changed = true;
            }

            if (changed)
            {
                if (inverted)
                {
                    _selectionAnchorRow = _startSelectionRow;
                    _selectionAnchorCol = _startSelectionCol;
                }
                else
                {
                    _selectionAnchorRow = _endSelectionRow;
                    _selectionAnchorCol = _endSelectionCol;
                }
            }
            // Raised on every call that had a period selection, whether or not clipping changed
            // anything.
            OnSelectionChanged(EventArgs.Empty);
        }
#endregion

#region Members

// Window styles
        const int WS_EX_CLIENTEDGE = 0x00000200;
        /// <summary>
        /// Win32 style flags combined into CreateParams: the client edge goes into ExStyle for
        /// Fixed3D and the border into Style for FixedSingle.
        /// </summary>
        const int WS_BORDER = 0x00800000;

// Instance members
        WorkCalendar calendar;
        SelectionType _selectionType;
        /// <summary>
        /// True from a mouse down on a day of the displayed month until the next mouse up.
        /// </summary>
        bool _dragSelection;
        /// <summary>
        /// Start and end cells in grid coordinates, with start never after end in reading order;
        /// the anchor is the cell where the drag began.
        /// </summary>
        int _startSelectionRow;
        int _startSelectionCol;
        int _endSelectionRow;
        int _endSelectionCol;
        int _selectionAnchorRow;
        int _selectionAnchorCol;
        /// <summary>
        /// Cached bold-underline font; null means it is rebuilt on next use.
        /// </summary>
        Font _boldFont;
        DateTime _firstVisibleTime;
        DayOfWeek _selectedDay;
        VScrollBar _vScrollBar;
        /// <summary>
        /// Earliest date the scrollbar has reached; scrollbar positions count days from it.
        /// </summary>
        DateTime _minScrollValue;
        BorderStyle _borderStyle;

// Static members
        static readonly object     EventBorderStyleChanged = new object();
        /// <summary>
        /// One key object per event for the Events list; only their identity matters.
        /// </summary>
        static readonly object     EventSelectionChanged = new object();

#endregion
    }
}
