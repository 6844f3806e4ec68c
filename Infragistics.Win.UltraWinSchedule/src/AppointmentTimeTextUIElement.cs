/*
 * Displays an appointment's start or end time as padded text in a month view, taking its
 * Office2007 appearance from the parent element. The static GetWidth decides whether a time is
 * shown and gets its string from GetFormattedAppointmentTime. It measures that string plus padding
 * and returns the width only when it fits within a share of the available width, and 0 otherwise.
 */
using System;
using System.Drawing;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinSchedule
{
    public class AppointmentTimeTextUIElement : TextUIElement
    {
        /// <summary>
        /// GetWidth adds this on both sides of the measured text. It must be declared before
        /// padding so that the static initializer of padding reads 2 rather than 0.
        /// </summary>
        internal static int horizontalPadding = 2;
        /// <summary>
        /// 2 pixels left and right, 1 pixel top and bottom.
        /// </summary>
        static Size padding = new Size( horizontalPadding, 1 );

        public AppointmentTimeTextUIElement( UIElement parent, string text )
            : base( parent, text )
        {
            this.Padding = AppointmentTimeTextUIElement.padding;
        }

        public void Initialize( string text )
        {
            this.Text = text;
        }

        #region InitAppearance

        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            ScheduleDrawUtility.InitAppearanceForConstituentActivityElement_Office2007( this.Parent, ref appearance, ref requestedProps );
        }

        #endregion // InitAppearance

        #region GetWidth

        internal static int GetWidth( UltraMonthViewSingleBase scheduleControl, Appointment appointment, int availableWidth, ref AppearanceData appData, bool endTime, out string displayText, out bool isClock ) 
        {
            displayText = string.Empty;
            isClock = false;

            bool isMultiDay = appointment.IsMultiDay;
            DateTime startTime = appointment.StartDateTime;
            DateTime endTime2 = appointment.EndDateTime;
            // The start is hidden only for a multi-day appointment that begins exactly at
            // midnight.
            bool showStart = !( isMultiDay && startTime.Hour == 0 && startTime.Minute == 0 );
            // The end is hidden when end times are turned off or when the end falls exactly at
            // midnight, even for a single-day appointment.
            bool showEnd = scheduleControl.AppointmentEndTimeVisible && !( endTime2.Hour == 0 && endTime2.Minute == 0 );

            if (endTime && !showEnd)
                return 0; 

            if ( !endTime && !showStart )
                return 0; 

            displayText = GetFormattedAppointmentTime( scheduleControl, appointment, endTime, out isClock );

            if ( displayText.Length == 0 )
            {
                // With the Clock style the text is empty, so the clock image size is reserved
                // instead; the None style yields 0.
                return isClock ? scheduleControl.GetClockImageSizeConst() : 0;
            }

            Size size = scheduleControl.MeasureString( appData, null, displayText );
            int neededWidth = size.Width;

            neededWidth += AppointmentTimeTextUIElement.horizontalPadding * 2;

            double factor = 1;

            // The text may use at most a fraction of the available width. With 200 available, a
            // multi-day appointment showing both times gets 40 and one showing a single time gets
            // 50, while a single-day start gets 100 and a single-day end gets 50.
            if ( isMultiDay )
            {
                factor = ( showStart && showEnd ) ? 5 : 4; // five for both , four for one
            }
            else
            {
                factor = endTime ? 4 : 2;
            }

            availableWidth = (int)( availableWidth / factor );

            int size2 = 0; 

            // The comparison is strict, so text exactly as wide as the allowance returns 0.
            if ( neededWidth < availableWidth )
            {
                size2 = neededWidth;
            }

            return size2;
        }

        /// <summary>
        /// Returns a formatted time string based on global settings
        /// </summary>
        private static string GetFormattedAppointmentTime( UltraMonthViewSingleBase scheduleControl, Appointment appointment, bool endTime, out bool isClock )
        {
            DateTime appTime = endTime ? appointment.EndDateTime : appointment.StartDateTime;
            TimeDisplayStyleEnum availabledTimeDisplayStyles = scheduleControl.TimeDisplayStyle;

            isClock = false;
            string formattedTime = string.Empty;

            switch ( availabledTimeDisplayStyles )
            {
                case TimeDisplayStyleEnum.Clock:
                case TimeDisplayStyleEnum.None:
                    // return empty string;
                    isClock = availabledTimeDisplayStyles == TimeDisplayStyleEnum.Clock;
                    break;
                case TimeDisplayStyleEnum.Time12Hour:
                    formattedTime = scheduleControl.GetTimeWithAMPMDesignator( appTime, true );
                    break;
                case TimeDisplayStyleEnum.Time24Hour:
                    // A 24-hour time such as 14:05.
                    formattedTime = appTime.ToString( "HH:mm" );
                    break;
                case TimeDisplayStyleEnum.UseSystemSetting:
                    formattedTime = UltraScheduleControlBase.GetFormattedAppointmentTime( appointment, endTime );
                    break;
            }

            return formattedTime;
        }

        #endregion // GetWidth
    }
}
