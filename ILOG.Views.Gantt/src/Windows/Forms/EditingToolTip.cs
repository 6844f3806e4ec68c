/*
 * Shows a borderless, non-activating window in the system info colors that gives the title and
 * from/to values of an activity or reservation while its time interval is being edited. The static
 * ShowToolTip overloads create one shared instance on first use, record the edited object, owner
 * control, style, action and interval, place the window above and to the left of the given point,
 * and start a timer. The window appears on the first timer tick, or sooner if Update is called
 * first. Update then repaints it with the new interval, and HideToolTip cancels any pending show
 * and hides the window when it belongs to the given control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using ILOG.Views;
using ILOG.Views.Windows.Forms;
using ILOG.Views.Util;
using ILOG.Views.Internal;
using ILOG.Views.Internal.Drawing;

using ILOG.Views.Gantt.Data;
using ILOG.Views.Gantt;

namespace ILOG.Views.Gantt.Windows.Forms
{
    // 
    // Summary:
    //     Represents a custom tooltip displayed while editing.
    // 
    internal class EditingToolTip : Form
    {
        /// <summary>
        /// The single shared tooltip. It is never set back to null here, so every owner control
        /// reuses it, and IsVisible tells which control currently owns it.
        /// </summary>
        private static EditingToolTip _Instance;

        // Shows the window without activating it.
        private const short SW_SHOWNA = 8;

        // 
        // Summary:
        //     Initializes a new instance of the EditingToolTip class.
        // 
        private EditingToolTip()
        {
            this.ShowInTaskbar = false;
            // Not selectable, so the window does not take focus from the control being edited;
            // double-buffered user painting avoids flicker on the repeated repaints during an
            // edit.
            this.SetStyle(ControlStyles.Selectable, false);
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.FormBorderStyle = FormBorderStyle.None;
            BackColor = SystemColors.Info;
            ForeColor = SystemColors.InfoText;
            // Manual placement makes the Location set in UpdateTooltipBounds apply as given.
            StartPosition = FormStartPosition.Manual;
        }

        // 
        // Summary:
        //     Gets the required creation parameters when the control handle is created.
        // 
        // Returns:
        //     A System.Windows.Forms.CreateParams that contains the required creation parameters
        //     when the handle to the control is created.
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams p = base.CreateParams;

                // The extra class-style bit is added only when DrawUtil.UseDropShadows is true.
                // CreateParams is read when the handle is created, so an existing handle does not
                // reflect a later change to that setting.
                if (DrawUtil.UseDropShadows)
                {
                    p.ClassStyle |= 0x20000;
                }

                return p;
            }
        }

        /// <summary>
        /// Non-null only between StartTimer and the first show or hide; UpdateInternal uses its
        /// presence to tell that the window is still waiting to appear.
        /// </summary>
        private Timer _timer;
        private Control _sheet;
        /// <summary>
        /// Boxed Rectangle holding the working area found at the first bounds computation, cleared
        /// on hide, so every placement during one edit uses the same screen area.
        /// </summary>
        private object _screen;
        private ActivityBarStyle _style;
        private ActivityBarStyle.EditAction _action;
        private Object _editedObject;
        private bool _showDates;
        /// <summary>
        /// _interval follows each Update, while _initialInterval keeps the value passed to
        /// ShowToolTip; comparing the two decides whether the bold font is used.
        /// </summary>
        private DateTimeInterval _interval;
        private DateTimeInterval _initialInterval;

        /// <summary>
        /// Resolved once in the static constructor, so these labels and the date format use the
        /// culture in effect when the class was first used.
        /// </summary>
        private static readonly string _startLabel;
        private static readonly string _endLabel;
        private static readonly string _createLabel;
        private static readonly string _durationLabel;

        private static readonly string _dateFormat;

        private static readonly Font _boldFont;

        static EditingToolTip()
        {
            _createLabel = GanttResourceManager.GetString(
                GanttResourceManager.EditingToolTipCreateTask);
            _startLabel = GanttResourceManager.GetString(
                GanttResourceManager.StartTime) + ":";
            _endLabel = GanttResourceManager.GetString(
                GanttResourceManager.EndTime) + ":";
            _durationLabel = GanttResourceManager.GetString(
                GanttResourceManager.Duration) + ":";

            // use a localizable format string
            _dateFormat = GanttResourceManager.GetString(
                CultureInfo.CurrentCulture, GanttResourceManager.EditingToolTipDateFormat);

            // Shared by every paint and never disposed here.
            _boldFont = new Font(Control.DefaultFont, FontStyle.Bold);
        }

        // 
        // Summary:
        //     Show a tooltip on the specified grid
        // 
        // Parameters:
        //   owner:
        //     The parent grid
        // 
        //   p:
        //     The position for the tooltip
        internal static void ShowToolTip(Control owner, Object obj, Point p,
                                         ActivityBarStyle.EditAction action,
                                         DateTimeInterval interval)
        {
            // The overloads without showdates pass true, so the values are drawn next to their
            // labels.
            ShowToolTip(owner, obj, p, action, interval, true);
        }
        internal static void ShowToolTip(Control owner, Object obj, Point p,
                                         ActivityBarStyle.EditAction action,
                                         DateTimeInterval interval, bool showdates)
        {
            // Created on first use and reused by all later calls.
            if (_Instance == null)
            {
                _Instance = new EditingToolTip();
            }
            // A null style makes the title come from the activity and the row labels fall back to
            // the start and end resource strings.
            _Instance.ShowTooltipInternal(obj, owner, p, null, action, interval, showdates);
        }
        internal static void ShowToolTip(Control owner, Object obj, Point p,
                                         ActivityBarStyle style,
                                         ActivityBarStyle.EditAction action,
                                         DateTimeInterval interval)
        {
            ShowToolTip(owner, obj, p, style, action, interval, true);
        }
        internal static void ShowToolTip(Control owner, Object obj, Point p,
                                         ActivityBarStyle style,
                                         ActivityBarStyle.EditAction action,
                                         DateTimeInterval interval, bool showdates)
        {
            if (_Instance == null)
            {
                _Instance = new EditingToolTip();
            }
            _Instance.ShowTooltipInternal(obj, owner, p, style, action, interval, showdates);
        }

        private void ShowTooltipInternal(Object obj, Control owner, Point p,
                                         ActivityBarStyle style,
                                         ActivityBarStyle.EditAction action,
                                         DateTimeInterval interval, bool showdates)
        {
            // _sheet must be set before UpdateTooltipBounds, which converts the rectangle to
            // screen coordinates through it.
            _editedObject = obj;
            _sheet        = owner;
            _style        = style;
            _action       = action;
            _interval     = interval;
            // Both intervals start equal, so the first paint uses the bold font until an Update
            // brings a different interval.
            _initialInterval = interval;
            _showDates    = showdates;
            UpdateTooltipBounds(p);
            // Nothing is shown here; the window appears one system double-click interval later, or
            // at once if Update is called first.
            StartTimer();
        }

        private void StartTimer()
        {

            // Any pending timer is disposed first, so only one tick handler is active at a time.
            StopTimer();
            _timer = new Timer();
            // For example, with a double-click time of 500 ms the tooltip appears half a second
            // after ShowToolTip unless an Update comes earlier.
            _timer.Interval = SystemInformation.DoubleClickTime;
            _timer.Tick += new EventHandler(OnTimerTick);
            _timer.Start();
        }
        private void StopTimer()
        {
            if (_timer != null)
            {
                _timer.Stop();
                _timer.Dispose();
                _timer = null;
            }
        }

        // 
        // Summary:
        //     Hide the tooltip.
        // 
        // Parameters:
        //   parent:
        //     The parent grid.
        internal static void HideToolTip(Control parent)
        {
            if (_Instance != null)
            {
                _Instance.HideTooltipInternal(parent);
            }
        }

        // 
        // Summary:
        //     Show the tooltip.
        // 
        private void ShowToolTip()
        {
            OnSystemColorsChanged(EventArgs.Empty);
            // A Windows Forms timer keeps ticking, so it is stopped here to show the window once
            // rather than on every interval.
            StopTimer();
            if (!Visible)
            {
                // ShowWindow with SW_SHOWNA shows the window without activating it, so the edited
                // control keeps the focus; calling Show would activate the form.
                UnsafeNativeMethods.ShowWindow(Handle, SW_SHOWNA);
            }
            // Paints at once rather than waiting for the message loop.
            Update();
        }

        // 
        // Summary:
        //     Called when the timer tick.
        // 
        // Parameters:
        //   sender:
        //     The event source.
        // 
        //   e:
        //     A System.EventArgs.
        private void OnTimerTick(Object sender, EventArgs e)
        {
            ShowToolTip();
        }

        // 
        // Summary:
        //     Updates the tooltip.
        // 
        // Parameters:
        //   sheet:
        //     The parent grid.
        internal static void Update(Control sheet,
                                    ActivityBarStyle.EditAction action,
                                    DateTimeInterval interval)
        {
            Update(sheet, action, interval, true);
        }
        internal static void Update(Control sheet,
                                    ActivityBarStyle.EditAction action,
                                    DateTimeInterval interval, bool showdates)
        {
            if (_Instance != null)
            {
                _Instance.UpdateInternal(sheet, action, interval, showdates);
            }
        }
        private void UpdateInternal(Control sheet,
                                      ActivityBarStyle.EditAction action,
                                      DateTimeInterval interval, bool dates)
        {
            // The first Update during the delay shows the window immediately.
            if (_timer != null)
            {
                ShowToolTip();
            }
            // Changes from a control other than the current owner are ignored, as are changes
            // while the window is hidden.
            if (IsVisible(sheet))
            {
                _showDates = dates;
                _interval = interval;
                _action   = action;
                Invalidate();
                Update();
            }
        }

        /// <summary>
        /// Dates use the localized format and TimeSpans use the extended general format. Other
        /// numbers become a percentage with no decimals: double and float count as fractions, while
        /// decimal and integer values are divided by 100 first.
        /// </summary>
        private string ConvertToString(Object value)
        {
            double th;
            if ( value is DateTime )
            {
                DateTime dt = (DateTime)value;
                return dt.ToString(_dateFormat, CultureInfo.CurrentCulture);
            }
            else if ( value is TimeSpan )
            {
                TimeSpan ts = (TimeSpan)value;
                ExtendedTimeSpanFormatInfo fmt = ExtendedTimeSpanFormatInfo.GetInstance(CultureInfo.CurrentCulture);
                return String.Format(fmt, "{0:G}", ts);
            }
            else if (value is double)
            {
                th = (double)value;
            }
            else if (value is float)
            {
                th = (float)value;
            }
            else if (value is decimal)
            {
                // For example, a decimal 50 becomes 0.5 here and is then shown as fifty percent,
                // the same as a double 0.5.
                th = (double)(decimal)value / 100;
            }
            else if (value is Int64)
            {
                th = ((Int64)value) / 100.0;
            }
            else if (value is Int32)
            {
                th = ((Int32)value) / 100.0;
            }
            else if (value is Int16)
            {
                th = ((Int16)value) / 100.0;
            }
            else
            {
                // Any other type is shown through its own ToString.
                return value.ToString();
            }
            return String.Format(CultureInfo.CurrentCulture, "{0:p0}", new Object[] {th});
        }

        private String ToolTipTitle
        {
            get
            {
                IActivity activity;
                // A reservation is shown through its activity; a null edited object leaves
                // activity null.
                if (_editedObject is IReservation)
                    activity = ((IReservation)_editedObject).Activity;
                else
                    activity = (IActivity)_editedObject;
                // Order of choice: the style name, then the activity name, then the activity ID
                // when the name is null or empty, and the create-task label when there is no
                // activity.
                if (_style != null)
                {
                    return _style.Name;
                }
                else
                {
                    if (activity != null)
                    {
                        if ((activity.Name == null) || (activity.Name.Length == 0))
                        {
                            return activity.ID;
                        }
                        else
                        {
                            return activity.Name;
                        }
                    }
                    else
                    {
                        return _createLabel;
                    }
                }
            }
        }
        
        /// <summary>
        /// The three known property names map to their localized labels, which end in a colon; any
        /// other name is returned as given, with no colon.
        /// </summary>
        private string GetPropertyNameTranslation(string propertyName)
        {
            switch (propertyName)
            {
                case "StartTime":
                    return _startLabel;
                case "EndTime":
                    return _endLabel;
                case "Duration":
                    return _durationLabel;
                default:
                    return propertyName;
            }
        }
        
        private String FromLabel
        {
            get
            {
                if (_style != null)
                {
                    // With a style, the row label follows the property that style edits at the
                    // start of the bar.
                    return GetPropertyNameTranslation(_style.FromProperty);
                }
                else
                {
                    return _startLabel;
                }
            }
        }
        private String ToLabel
        {
            get
            {
                if (_style != null)
                {
                    return GetPropertyNameTranslation(_style.ToProperty);
                }
                else
                {
                    return _endLabel;
                }
            }
        }

        // 
        // Summary:
        //     Raises the System.Windows.Forms.Control.Paint event.
        // 
        // Parameters:
        //   e:
        //     A System.Windows.Forms.PaintEventArgs that contains the event data.
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            IActivity activity;
            if (_editedObject is IReservation)
                activity = ((IReservation)_editedObject).Activity;
            else
                activity = (IActivity)_editedObject;
            // Bold is used only while an activity exists and the interval is still the one passed
            // to ShowToolTip, so the text turns regular once an Update brings a different
            // interval.
            Font font = (activity != null && _initialInterval == _interval) ? _boldFont : Control.DefaultFont;
            Rectangle tooltipRectangle = ClientRectangle;
            Graphics g = e.Graphics;
            // DrawRectangle covers one pixel beyond its width and height, so both are reduced by
            // one to keep the border inside the client area.
            tooltipRectangle.Width  -= 1;
            tooltipRectangle.Height -= 1;
            e.Graphics.DrawRectangle(SystemPens.ControlText, tooltipRectangle);

            Rectangle labelRect = ClientRectangle;
            labelRect.Inflate(-1, -1);
            // Each row is font.Height + 2 high, the same row height that UpdateTooltipBounds uses
            // to size the window.
            labelRect.Height = font.Height + 2;

            // The reading direction comes from the owner control, so _sheet must be set whenever a
            // paint can happen.
            bool rtl = (_sheet.RightToLeft == RightToLeft.Yes);

            using (Brush brush = new SolidBrush(SystemColors.InfoText))
            using (StringFormat sfmt = new StringFormat(StringFormat.GenericTypographic))
            {
                if (rtl) 
                {
                    sfmt.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                }
                sfmt.Alignment = StringAlignment.Center;
                sfmt.Trimming = StringTrimming.EllipsisCharacter;
                Rectangle rc;
                rc = labelRect;
                // The title is centered with 10 pixels of inset on each side and ends in an
                // ellipsis when too long; the rows below are drawn without trimming.
                rc.Inflate(-10, 0);
                g.DrawString(ToolTipTitle, font, brush, rc, sfmt);
                sfmt.Trimming = StringTrimming.None;
                g.DrawLine(SystemPens.ControlText, 
                    0, labelRect.Bottom, labelRect.Right, labelRect.Bottom);
                // The rows start one pixel below the separator line, with 5 pixels of inset on
                // each side.
                labelRect.Y += labelRect.Height + 1;
                labelRect.Inflate(-5, 0);
                sfmt.Alignment = StringAlignment.Near;
                g.DrawString(FromLabel, font, brush, labelRect, sfmt);
                if (_showDates)
                {
                    // The value is drawn at the far edge of the same rectangle as its label, so
                    // the two share a row.
                    sfmt.Alignment = StringAlignment.Far;
                    g.DrawString(_interval.Start.ToString(_dateFormat, CultureInfo.CurrentCulture),
                                 font, brush, labelRect, sfmt);
                }
                labelRect.Y += labelRect.Height;
                sfmt.Alignment = StringAlignment.Near;
                g.DrawString(ToLabel, font, brush, labelRect, sfmt);
                if (_showDates)
                {
                    sfmt.Alignment = StringAlignment.Far;
                    // With a style, the end value goes through GetToPropertyValue and may not be a
                    // date, so it is formatted by ConvertToString, unlike the start value.
                    Object value = (_style == null) ? _interval.End :
                                        _style.GetToPropertyValue(_editedObject, _interval.End);
                    g.DrawString(ConvertToString(value), font, brush, labelRect, sfmt);
                }
            }
        }
        private void UpdateTooltipBounds(Point p)
        {
            Rectangle r;
            // The font choice here does not check for an activity the way OnPaint does.
            Font font = (_initialInterval == _interval) ? _boldFont : Control.DefaultFont;
            using (Graphics g = CreateGraphics())
            {
                // Three rows plus 3 pixels for the border and separator; with a font height of 13
                // this gives (13 + 2) * 3 + 3 = 48.
                int h = (font.Height + 2) * 3 + 3;
                // Width is the wider of each label followed by a sample date formatted from
                // DateTime.MinValue.
                int w = (int)g.MeasureString(
                    FromLabel + DateTime.MinValue.ToString(_dateFormat, CultureInfo.CurrentCulture), font).Width;
                w = (int)Math.Max(w,
                    g.MeasureString(
                    ToLabel + DateTime.MinValue.ToString(_dateFormat, CultureInfo.CurrentCulture), font).Width);
                w += 100; // reserve space for boldness
                // The right edge sits at p.X and the bottom 5 pixels above p.Y, in owner client
                // coordinates before conversion to screen coordinates.
                r = new Rectangle(p.X - w, p.Y - h - 5, w, h);
            }
            r = _sheet.RectangleToScreen(r);

            // The working area is taken at the mouse position and then cached until hide.
            if (_screen == null)
                _screen = UnsafeNativeMethods.GetWorkingArea(Control.MousePosition);

            Rectangle rScreen = (Rectangle) _screen;

            // Make sure the tooltip won't go over the screen
            if (r.Top < rScreen.Top)
            {
                r.Y = rScreen.Top;
            }
            if (r.X < rScreen.X)
            {
                r.X = rScreen.X;
            }
            if (r.Right > rScreen.Right)
            {
                r.X = rScreen.Right - r.Width;
            }
            Location = new Point(r.X, r.Y);
            Size = new Size(r.Width, r.Height);
        }

        // 
        // Summary:
        //     Hide the tooltip.
        // 
        // Parameters:
        //   sheet:
        //     The grid.
        private void HideTooltipInternal(Control sheet)
        {
            // The timer and cached state are cleared for any caller, so a pending show is always
            // cancelled, but only the owning control can hide a visible window.
            StopTimer();
            _screen = null;
            _editedObject = null;
            if (IsVisible(sheet))
            {
                _sheet = null;
                Hide();
            }
        }

        // 
        // Summary:
        //     Determines if the tooltip is showing in the parent control.
        // 
        // Parameters:
        //   sheet:
        //     The grid.
        internal static bool IsVisible(Control sheet)
        {
            // True only when the instance exists, belongs to this control and is visible.
            return _Instance != null && _Instance._sheet == sheet && _Instance.Visible;
        }

    }

}
