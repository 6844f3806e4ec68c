/*
 * Read-only root of the project data: header fields and dates, the top-level collections (activity
 * groups, timeline rows, events, bullets of each kind, contacts, issues, action points, status
 * reports), title and custom fonts, logo, PowerPoint template, colour settings held as ints,
 * working days, locale, file details and per-view state. IContactRO, IIssueRO and IStatusReportRO
 * point back to it through their Project members.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using TalraBex.Common;
using static TalraBex.Common.PerformanceGraphics;
using TalraBex.DataModel.Collections.ReadOnly;
using System.Globalization;
using TalraBex.DataModel.UIState;

namespace TalraBex.DataModel.Objects.ReadOnly
{
    public interface IProjectRO : IProjectDataObjectBaseRO
    {
        string FileVersion { get; }
        int Id { get; }
        string Title { get; }
        eStatus Status { get; }
        eColour StatusColour { get; }
        ePerformance Performance { get; }

        int Completion { get; }

        DateTime CreationDate { get; }
        DateTime ModifiedDate { get; }

        DateTime StartDate { get; }
        DateTime EndDate { get; }
        DateTime WeekOneDate { get; }
        DateTime LastStatusReportDate { get; }
        IActivityGroupCollectionRO ActivityGroups { get; }
        ITimelineRowCollectionRO TimelineRows { get; }

        IBulletCollectionRO Bullets { get; }
        IEventCollectionRO Events { get; }
        IBulletCollectionRO ProjectObjectiveBullets { get; }
        IBulletCollectionRO KeyIssueBullets { get; }
        IBulletCollectionRO DeliverableBullets { get; }
        IBulletCollectionRO SuccessMetricBullets { get; }
        IBulletCollectionRO ScopeInBullets { get; }
        IBulletCollectionRO ScopeOutBullets { get; }
        IBulletCollectionRO FreeTextBullets { get; }
        IBulletCollectionRO ScratchpadBullets { get; }
        IBulletCollectionRO BudgetBullets { get; }
        IContactCollectionRO Contacts { get; }
        IIssueCollectionRO Issues { get; }

        IActionPointCollectionRO ActionPoints { get; }

        IStatusReportCollectionRO StatusReports { get; }

        /// <summary>
        /// ProjectCustomFontName below is the one member of these read-only interfaces that also
        /// has a setter.
        /// </summary>
        Font ProjectTitleFont { get; }
        Color ProjectTitleColour { get; }

        TalraBexNameValueCollection ItemNamesCollection { get; }

        /// <summary>
        /// The logo is exposed both as an Image and as raw bytes.
        /// </summary>
        Image ReplacementLogo { get; }
        byte[] ReplacementLogoBytes { get; }

        /// <summary>
        /// The font to use for items which are not using "System Font" property is set to not use the custom font
        /// </summary>
        string ProjectCustomFontName { get; set; }

        /// <summary>
        /// The colour to use for items which which are not using "System Font" property is set to not use the custom font
        /// </summary>
        Color ProjectCustomFontColour { get; }

        string PowerpointTemplateFile { get; }

        string PowerpointTemplateFileDisplayName { get; }

        /// <summary>
        /// The eight legend colours and the display colours that follow are plain ints, not Color
        /// values like ProjectTitleColour.
        /// </summary>
        int AGLegendColour1 { get; }
        int AGLegendColour2 { get; }
        int AGLegendColour3 { get; }
        int AGLegendColour4 { get; }
        int AGLegendColour5 { get; }
        int AGLegendColour6 { get; }
        int AGLegendColour7 { get; }
        int AGLegendColour8 { get; } 

        int ActivityGroupLabelRow { get; }
        int TitleRowBG { get; }
        int DefaultNewAGColour { get; }
        int LegendRowBG { get; }
        int GridHeader { get; }
        int PrintBorderColour { get; }
        int MeetingColour { get; }
        int TimelineScaleBG { get; }
        int MilestoneColour { get; }
        int ViewRowTitleBG { get; }
        int ActionColour { get; }
        int ObjAndScopeColumnHeader { get; }
        int ObjAndScopeBorder { get; }
        int AGGroupBulletBox { get; }
        int AGGroupBulletBoxAlt { get; }

        /// <summary>
        /// The image type is paired with a separate flag saying whether it has been set.
        /// </summary>
        ePerformanceImageType PerformanceImageType { get; }
        bool PerformanceImageTypeSet { get; }

        string[] DeletedItemEntryIDs { get; }

        IActivityGroupRO PPActivityGroup { get; }
        bool PPActivityGroupSetToTimelineDates { get; }
        bool SetOutlookLabelPropertyOnExport { get; }

        /// <summary>
        /// A child object reports a date change as an old and new value pair.
        /// </summary>
        void ChildObjectDatesChanged(DateTime xiOldValue, DateTime xiNewValue);

        int DateLocale { get; }
        CultureInfo LocaleCulture { get; }
        string PSRGridDateFormat { get; }

        string ProjectFontName { get; }

        Font DefaultEventFont { get; }
        Color DefaultEventColour { get; }
        Font DefaultIssueFont { get; }
        Color DefaultIssueColour { get; }

        /// <summary>
        /// One flag per weekday, with the first and last working day of the week given again as
        /// DayOfWeek values.
        /// </summary>
        bool WorkMondays { get; }
        bool WorkTuesdays { get; }
        bool WorkWednesdays { get; }
        bool WorkThursdays { get; }
        bool WorkFridays { get; }
        bool WorkSaturdays { get; }
        bool WorkSundays { get; }
        DayOfWeek FirstDayInWorkingWeek { get; }
        DayOfWeek LastWorkingDayInWeek { get; }  

        /// <summary>
        /// File size and last-modified time are both longs, not a DateTime.
        /// </summary>
        long FileSize { get; }
        long LastModifiedTime { get; }

        bool PageLabelHideSortByOnPrint { get; }

        /// <summary>
        /// The first overload takes only the date; the second also takes the day a week starts on.
        /// </summary>
        DateTime StartDateOfWeek(DateTime xiDateInWeek);
        DateTime StartDateOfWeek(DateTime xiDateInWeek, DayOfWeek xiFirstDayOfWeek);

        /// <summary>
        /// Aliases in eViewType share a value, so ViewState(eViewType.Issues) and
        /// ViewState(eViewType.IssueLog) request the same view.
        /// </summary>
        ViewState ViewState(eViewType xiType);
    }
}
