using System;
using System.Collections;
using ILOG.Views.Gantt;
using Xunit;

namespace TalraBex.Tests
{
    /// <summary>
    /// DateTimeInterval, the time span that every activity, reservation and time range of the
    /// Gantt timelines carries: ordering of its ends, the duration rules, union, overlap,
    /// containment and its text forms.
    /// </summary>
    public class ILOGGanttDateTimeIntervalTests
    {
        private static readonly DateTime Mon9 = new DateTime(2026, 12, 14, 9, 0, 0);

        [Fact]
        public void Construction_OrdersTheEnds_AndRefusesNegativeDurations()
        {
            DateTimeInterval swapped = new DateTimeInterval(Mon9.AddHours(3), Mon9);
            Assert.Equal(Mon9, swapped.Start);
            Assert.Equal(Mon9.AddHours(3), swapped.End);
            Assert.Equal(TimeSpan.FromHours(3), swapped.Duration);

            Assert.Throws<ArgumentOutOfRangeException>(() => new DateTimeInterval(Mon9, TimeSpan.FromHours(-1)));
            DateTimeInterval interval = new DateTimeInterval(Mon9, TimeSpan.FromHours(1));
            Assert.Throws<ArgumentOutOfRangeException>(() => interval.Duration = TimeSpan.FromTicks(-1));

            interval.SetInterval(Mon9.AddHours(2), Mon9);
            Assert.Equal(new DateTimeInterval(Mon9, TimeSpan.FromHours(2)), interval);
        }

        [Fact]
        public void MovingTheStart_KeepsTheDuration()
        {
            DateTimeInterval interval = new DateTimeInterval(Mon9, TimeSpan.FromHours(2));
            interval.Start = Mon9.AddDays(1);
            Assert.Equal(Mon9.AddDays(1).AddHours(2), interval.End);
            Assert.Equal(TimeSpan.FromHours(2), interval.Duration);
        }

        [Fact]
        public void UnionOverlapsAndContains_CountBothEndsIn()
        {
            DateTimeInterval morning = new DateTimeInterval(Mon9, Mon9.AddHours(3));
            DateTimeInterval afternoon = new DateTimeInterval(Mon9.AddHours(3), Mon9.AddHours(8));
            DateTimeInterval evening = new DateTimeInterval(Mon9.AddHours(9), Mon9.AddHours(10));

            Assert.True(morning.Overlaps(afternoon));
            Assert.False(morning.Overlaps(evening));
            Assert.True(morning.Contains(Mon9.AddHours(3)));
            Assert.False(morning.Contains(Mon9.AddHours(3).AddTicks(1)));

            DateTimeInterval all = morning;
            all.Union(evening);
            Assert.Equal(Mon9, all.Start);
            Assert.Equal(Mon9.AddHours(10), all.End);
            Assert.True(all.Contains(afternoon));

            DateTimeInterval earlier = evening;
            earlier.Union(morning);
            Assert.Equal(all, earlier);

            Assert.True(DateTimeInterval.Empty.IsEmpty());
            Assert.False(new DateTimeInterval(Mon9, TimeSpan.Zero).IsEmpty());
        }

        [Fact]
        public void ToString_FormatsTheStartTheEndOrTheDuration()
        {
            DateTimeInterval interval = new DateTimeInterval(Mon9, TimeSpan.FromMinutes(90));
            IFormatProvider inv = System.Globalization.CultureInfo.InvariantCulture;
            Assert.Equal("09:00", interval.ToString("SHH:mm", inv));
            Assert.Equal("10:30", interval.ToString("eHH:mm", inv));
            Assert.Equal("01:30:00", interval.ToString("d", inv));
            Assert.Equal("09:00 -> 10:30", interval.ToString("xHH:mm", inv));
        }
    }

    /// <summary>
    /// The work-time arithmetic of WorkCalendar that the timelines (TimelineManager on
    /// WorkCalendar.Standard) and the scheduler rest on: work between two times, adding and
    /// removing work, and the next working time, across lunch breaks, weekends and whole weeks.
    /// </summary>
    public class ILOGGanttWorkCalendarTests
    {
        // Monday 14 December 2026; the standard calendar works Monday to Friday, 8-12 and 13-17.
        private static DateTime Day(int day, int hour, int minute = 0)
        {
            return new DateTime(2026, 12, day, hour, minute, 0);
        }

        [Fact]
        public void WorkBetween_CountsOnlyWorkingHours_AndIsSignedByOrder()
        {
            WorkCalendar cal = WorkCalendar.Standard;
            Assert.Equal(TimeSpan.FromHours(7), cal.WorkBetween(Day(14, 9), Day(14, 17)));
            Assert.Equal(TimeSpan.FromHours(-7), cal.WorkBetween(Day(14, 17), Day(14, 9)));
            // Friday 16:00 to Monday 09:00: one hour each side of the weekend.
            Assert.Equal(TimeSpan.FromHours(2), cal.WorkBetween(Day(18, 16), Day(21, 9)));
            Assert.Equal(TimeSpan.Zero, cal.WorkBetween(Day(19, 10), Day(20, 15)));
            // Two whole working weeks.
            Assert.Equal(TimeSpan.FromHours(80), cal.WorkBetween(Day(14, 8), Day(25, 17)));
        }

        [Fact]
        public void AddAndRemove_SkipBreaksAndWeekends()
        {
            WorkCalendar cal = WorkCalendar.Standard;
            Assert.Equal(Day(14, 14), cal.Add(Day(14, 11), TimeSpan.FromHours(2)));
            Assert.Equal(Day(21, 9), cal.Add(Day(18, 16), TimeSpan.FromHours(2)));
            Assert.Equal(Day(18, 16), cal.Remove(Day(21, 9), TimeSpan.FromHours(2)));
            Assert.Equal(Day(14, 11), cal.Remove(Day(14, 14), TimeSpan.FromHours(2)));
            Assert.Equal(Day(14, 11), cal.Add(Day(14, 11), TimeSpan.Zero));
        }

        [Fact]
        public void AddAndRemove_WholeWeeks_EndAtTheEdgeOfAWorkingTime()
        {
            WorkCalendar cal = WorkCalendar.Standard;
            Assert.Equal(Day(25, 17), cal.Add(Day(14, 8), TimeSpan.FromHours(80)));
            Assert.Equal(Day(14, 8), cal.Remove(Day(25, 17), TimeSpan.FromHours(80)));
        }

        [Fact]
        public void NextAndPreviousWorkingTime_LeaveTheWeekendAndTheLunchBreak()
        {
            WorkCalendar cal = WorkCalendar.Standard;
            Assert.Equal(Day(21, 8), cal.NextWorkingTime(Day(19, 10)));
            Assert.Equal(Day(14, 13), cal.NextWorkingTime(Day(14, 12, 30)));
            Assert.Equal(Day(18, 17), cal.PreviousWorkingTime(Day(19, 10)));
            Assert.Equal(Day(14, 10), cal.NextWorkingTime(Day(14, 10)));
        }

        [Fact]
        public void Remove_OnACalendarWhoseOnlyWorkIsAnExceptionPeriod_FindsThatWork()
        {
            // No working weekday at all: the only work is 9-17 on the days of one exception period.
            WorkCalendar cal = new WorkCalendar("Period only", null);
            foreach (DayOfWeek d in Enum.GetValues(typeof(DayOfWeek)))
                cal.SetNonWorking(d);
            cal.SetWorkingTimes(Day(16, 0), Day(17, 0),
                new WorkingTime[] { new WorkingTime(TimeSpan.FromHours(9), TimeSpan.FromHours(17)) });

            DateTime added = cal.Add(Day(14, 10), TimeSpan.FromHours(2));
            Assert.Equal(Day(16, 11), added);

            DateTime removed = cal.Remove(Day(21, 12), TimeSpan.FromHours(2));
            Assert.NotEqual(DateTime.MinValue, removed);
            Assert.True(removed >= Day(16, 9) && removed < Day(18, 0));
            Assert.Equal(TimeSpan.FromHours(2), cal.WorkBetween(removed, Day(21, 12)));
        }

        [Fact]
        public void Remove_BeforeALaterExceptionPeriod_TakesTheWorkOfAnEarlierOne()
        {
            // No working weekday; 9-17 on the 16th-17th and again on the 28th-29th.
            WorkCalendar cal = new WorkCalendar("Two periods", null);
            foreach (DayOfWeek d in Enum.GetValues(typeof(DayOfWeek)))
                cal.SetNonWorking(d);
            WorkingTime[] times = new WorkingTime[] { new WorkingTime(TimeSpan.FromHours(9), TimeSpan.FromHours(17)) };
            cal.SetWorkingTimes(Day(16, 0), Day(17, 0), times);
            cal.SetWorkingTimes(Day(28, 0), Day(29, 0), times);

            Assert.Equal(Day(17, 15), cal.Remove(Day(21, 12), TimeSpan.FromHours(2)));
            Assert.Equal(Day(17, 15), cal.Remove(Day(28, 8), TimeSpan.FromHours(2)));
            Assert.Equal(Day(17, 17), cal.PreviousWorkingTime(Day(28, 8)));
        }
    }

    /// <summary>
    /// Work durations as the Gantt data edit and show them (WorkDurationConverter): units of
    /// hours, days, weeks and months at 8 working hours a day, 5 days a week, 20 days a month when
    /// no model says otherwise; plain numbers are days; the text form is always in days.
    /// </summary>
    public class ILOGGanttWorkDurationTests
    {
        private static readonly System.Globalization.CultureInfo Inv = System.Globalization.CultureInfo.InvariantCulture;

        [Theory]
        [InlineData("2h", 120.0)]
        [InlineData("3 hours", 180.0)]
        [InlineData("1.5 days", 720.0)]
        [InlineData("2d", 960.0)]
        [InlineData("1 week", 2400.0)]
        [InlineData("1 month", 9600.0)]
        [InlineData("3", 1440.0)]
        public void Parse_ConvertsEachUnitToWorkingMinutes(string text, double minutes)
        {
            Assert.Equal(TimeSpan.FromMinutes(minutes), ILOG.Views.Gantt.Data.WorkDurationConverter.ParsePrettyTimeSpan(null, text, Inv));
        }

        [Fact]
        public void Pretty_WritesDays_SingularOnlyForExactlyOne()
        {
            Assert.Equal("1.5 days", ILOG.Views.Gantt.Data.WorkDurationConverter.PrettyTimeSpan(null, TimeSpan.FromMinutes(720), Inv));
            Assert.Equal("1 day", ILOG.Views.Gantt.Data.WorkDurationConverter.PrettyTimeSpan(null, TimeSpan.FromHours(8), Inv));
            Assert.Equal("0 days", ILOG.Views.Gantt.Data.WorkDurationConverter.PrettyTimeSpan(null, TimeSpan.Zero, Inv));
            Assert.Throws<FormatException>(() => ILOG.Views.Gantt.Data.WorkDurationConverter.ParsePrettyTimeSpan(null, "two days", Inv));
        }
    }

    /// <summary>
    /// The stepping of the time scales and grids: a DefaultTimeSampler enumerates the unit
    /// boundaries within its range (a trimmed start before the range is moved to the next step,
    /// the end is included), refuses to go on once it is changed mid-enumeration, and a
    /// TimeRange lets its TimeRangeChanging handlers cancel or replace a new interval.
    /// </summary>
    public class ILOGGanttTimeSamplingTests
    {
        private static ArrayList Times(IEnumerable sampler)
        {
            ArrayList times = new ArrayList();
            foreach (DateTime t in sampler)
                times.Add(t);
            return times;
        }

        [Fact]
        public void DaySampler_EnumeratesTheDayStartsInsideItsRange()
        {
            DefaultTimeSampler sampler = new DefaultTimeSampler(
                new DateTime(2026, 12, 14, 10, 0, 0), new DateTime(2026, 12, 17), TimeUnit.Day);
            Assert.Equal(new object[] { new DateTime(2026, 12, 15), new DateTime(2026, 12, 16), new DateTime(2026, 12, 17) },
                Times(sampler).ToArray());

            DefaultTimeSampler hours = new DefaultTimeSampler(
                new DateTime(2026, 12, 14, 8, 0, 0), new DateTime(2026, 12, 14, 14, 0, 0), TimeUnit.Hour, 3);
            Assert.Equal(new object[] { new DateTime(2026, 12, 14, 9, 0, 0), new DateTime(2026, 12, 14, 12, 0, 0) },
                Times(hours).ToArray());
        }

        [Fact]
        public void Sampler_ChangedDuringEnumeration_Throws()
        {
            DefaultTimeSampler sampler = new DefaultTimeSampler(
                new DateTime(2026, 12, 14), new DateTime(2026, 12, 20), TimeUnit.Day);
            IEnumerator e = sampler.GetEnumerator();
            Assert.True(e.MoveNext());
            sampler.EndTime = new DateTime(2026, 12, 30);
            Assert.Throws<InvalidOperationException>(() => e.MoveNext());
            Assert.Throws<ArgumentOutOfRangeException>(() => sampler.Steps = 0);
        }

        private class DisposableTimeLine : LinearTimeLine, System.ComponentModel.IComponent
        {
            public System.ComponentModel.ISite Site { get; set; }
            public event EventHandler Disposed;
            public void Dispose()
            {
                if (Disposed != null)
                    Disposed(this, EventArgs.Empty);
            }
        }

        [Fact]
        public void Iterator_FollowsItsTimeLine_AndLetsGoOfItWhenItIsDisposed()
        {
            DefaultTimeIterator iterator = new DefaultTimeIterator();
            DisposableTimeLine timeLine = new DisposableTimeLine();
            iterator.TimeLine = timeLine;
            int changes = 0;
            iterator.TimeIteratorChanged += delegate { changes++; };

            timeLine.FirstVisibleTime = new DateTime(2026, 12, 1);
            Assert.Equal(0, changes);
            timeLine.SetTimeInterval(new DateTime(2026, 12, 1), new DateTime(2026, 12, 8), 700);
            Assert.Equal(1, changes);

            timeLine.Dispose();
            Assert.Null(iterator.TimeLine);
            timeLine.SetTimeInterval(new DateTime(2026, 12, 1), new DateTime(2026, 12, 2), 700);
            Assert.Equal(2, changes);
        }

        [Fact]
        public void TimeRange_ChangingHandlers_CancelOrReplaceTheInterval()
        {
            DateTime start = new DateTime(2026, 12, 14);
            TimeRange range = new TimeRange(start, start.AddDays(1));
            int changed = 0;
            range.TimeRangeChanged += delegate { changed++; };

            TimeRangeChangeEventHandler cancel = delegate(object s, TimeRangeChangeEventArgs e) { e.Cancel = true; };
            range.TimeRangeChanging += cancel;
            range.EndTime = start.AddDays(5);
            Assert.Equal(start.AddDays(1), range.EndTime);
            range.TimeRangeChanging -= cancel;

            range.TimeRangeChanging += delegate(object s, TimeRangeChangeEventArgs e)
            {
                e.TimeInterval = new DateTimeInterval(e.TimeInterval.Start, TimeSpan.FromDays(2));
            };
            range.EndTime = start.AddDays(5);
            Assert.Equal(start.AddDays(2), range.EndTime);
            Assert.Equal(1, changed);

            // A start after the end swaps the two.
            range.StartTime = start.AddDays(3);
            Assert.Equal(start.AddDays(2), range.StartTime);
        }
    }
}

namespace TalraBex.Tests
{
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Xml;
    using ILOG.Views.Gantt.Data;
    using ILOG.Views.Gantt.Windows.Forms;

    /// <summary>
    /// The Gantt data: a model with its reservations and calendars, its undo manager, its XML
    /// form and the dataset that GanttModelAdapter fills from it.
    /// </summary>
    public class ILOGGanttDataTests
    {
        private static IActivity AddActivity(IGanttModel model, string id)
        {
            IActivity a = model.NewActivity();
            a.ID = id;
            model.Activities.Add(a);
            return a;
        }

        [Fact]
        public void Reservation_WithoutAResource_IsAdded()
        {
            SimpleGanttModel model = new SimpleGanttModel();
            IReservation r = model.NewReservation(AddActivity(model, "A"), null);
            model.Reservations.Add(r);
            Assert.True(r.IsInModel);
        }

        [Fact]
        public void ProjectCalendar_SetToAPredefinedOne_CanBeEdited()
        {
            ProjectSchedulingModel model = new ProjectSchedulingModel();
            model.BaseCalendars.Add(WorkCalendar.TwentyFourHours);
            model.Calendar = WorkCalendar.TwentyFourHours;
            model.Calendar.SetNonWorking(DayOfWeek.Sunday);
            Assert.True(model.BaseCalendars.Contains(model.Calendar));
        }

        [Fact]
        public void Reset_InsideAMacro_KeepsTheMacroOpenUntilItEnds()
        {
            SimpleGanttModel model = new SimpleGanttModel();
            GanttModelUndoManager undo = new GanttModelUndoManager(model);
            IActivity a = AddActivity(model, "A");

            // A model-wide reset (EndUpdate) inside a macro that the caller ends.
            undo.BeginMacro();
            a.Name = "1";
            model.BeginUpdate();
            model.EndUpdate();
            undo.EndMacro();
            a.Name = "2";
            undo.Undo();
            Assert.Equal("1", a.Name);

            // The same inside the macro of a drag (Adjusting), which ends itself.
            a.Adjusting = true;
            a.Name = "3";
            model.BeginUpdate();
            model.EndUpdate();
            a.Adjusting = false;
            Assert.False(undo.IsInMacro);
            a.Name = "4";
            undo.Undo();
            Assert.Equal("3", a.Name);
        }

        [Fact]
        public void Xml_ACommentInTheRoot_IsSkippedOnLoad()
        {
            SimpleGanttModel model = new SimpleGanttModel();
            AddActivity(model, "A");
            GanttModelXmlSerializer serializer = new GanttModelXmlSerializer();
            System.IO.StringWriter writer = new System.IO.StringWriter();
            serializer.Serialize(writer, model);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(writer.ToString());
            doc.DocumentElement.PrependChild(doc.CreateComment("saved by hand"));

            SimpleGanttModel loaded = new SimpleGanttModel();
            serializer.Deserialize(new System.IO.StringReader(doc.OuterXml), loaded);
            Assert.NotNull(loaded.FindActivity("A"));
        }

        [Fact]
        public void Adapter_WritesTheResourceTree_AndFillsAgainAfterDeletions()
        {
            SimpleGanttModel model = new SimpleGanttModel();
            IActivity a = AddActivity(model, "A");
            AddActivity(model, "B");
            IResource team = model.NewResource();
            team.ID = "Team";
            model.Resources.Add(team);
            IResource worker = model.NewResource();
            worker.ID = "Worker";
            team.ChildResources.Add(worker);
            GanttModelAdapter adapter = new GanttModelAdapter();
            adapter.GanttModel = model;
            GanttDataSet data = new GanttDataSet();
            adapter.Fill(data);

            GanttDataSet.ResourcesRow row = (GanttDataSet.ResourcesRow)data.Resources.Rows[1];
            Assert.Equal("Worker", row.ID);
            Assert.Equal("Team", row.ParentID);
            Assert.Equal(0, row.IndexInParent);

            // Rows of removed objects are marked deleted by a fill; the next fill skips them.
            data.AcceptChanges();
            model.Activities.Remove(a);
            model.Resources.Remove(team);
            adapter.Fill(data);
            adapter.Fill(data);
            Assert.Equal(1, data.Activities.Select().Length);
            Assert.Empty(data.Resources.Select());
        }
    }

    /// <summary>
    /// The Gantt Windows Forms parts: the bar style collection's change notices, new rows in the
    /// tables (built here by their web wrappers) and the work calendar's designer verbs.
    /// </summary>
    public class ILOGGanttFormsTests
    {
        [Fact]
        public void BarStyleCollection_NotifiesEveryChange_WhileNotListeningToStyles()
        {
            ActivityBarStyleCollection styles = new ActivityBarStyleCollection();
            int changes = 0;
            styles.CollectionChanged += delegate { changes++; };
            styles.Add(new ActivityBarStyle());
            styles.Insert(0, new ActivityBarStyle());
            Assert.Equal(2, changes);
            styles.RemoveAt(0);
            Assert.Equal(3, changes);
        }

        private sealed class NoGroups : ILOG.Views.Windows.Forms.IRowGroup
        {
            public event EventHandler RowGroupChanged { add { } remove { } }
            public object GetGroup(ILOG.Views.Windows.Forms.TreeModelView view, object row) { return null; }
        }

        [Fact]
        public void NewRows_InATableWithARowGroup_GoRightAfterTheCurrentRow()
        {
            SimpleGanttModel model = new SimpleGanttModel();
            foreach (string id in new[] { "A", "B" })
            {
                IResource r = model.NewResource();
                r.ID = id;
                model.Resources.Add(r);
                IActivity a = model.NewActivity();
                a.ID = id;
                model.Activities.Add(a);
            }
            using (ILOG.Views.Gantt.Web.UI.ResourceTable resources = new ILOG.Views.Gantt.Web.UI.ResourceTable())
            {
                resources.GanttModel = model;
                resources.TreeModelView.RowGroup = new NoGroups();
                resources.CurrentRow = 0;
                Assert.Equal(1, resources.NewResource("C", "C"));
                Assert.Equal("C", resources.GetResourceAt(1).ID);
            }
            using (ILOG.Views.Gantt.Web.UI.ActivityTable activities = new ILOG.Views.Gantt.Web.UI.ActivityTable())
            {
                activities.GanttModel = model;
                activities.TreeModelView.RowGroup = new NoGroups();
                activities.CurrentRow = 0;
                Assert.Equal(1, activities.NewActivity("C", "C", new DateTimeInterval(DateTime.Today, DateTime.Today.AddDays(1))));
                Assert.Equal("C", activities.GetActivityAt(1).ID);
            }
        }

        private sealed class ChangeSite : ISite, IComponentChangeService
        {
            public Action Changing;
            public IComponent Component { get; set; }
            public IContainer Container { get { return null; } }
            public bool DesignMode { get { return true; } }
            public string Name { get; set; }
            public object GetService(Type type) { return type == typeof(IComponentChangeService) ? this : null; }
            public void OnComponentChanging(object component, MemberDescriptor member) { Changing(); }
            public void OnComponentChanged(object component, MemberDescriptor member, object oldValue, object newValue) { }
            public event ComponentEventHandler ComponentAdded { add { } remove { } }
            public event ComponentEventHandler ComponentAdding { add { } remove { } }
            public event ComponentChangedEventHandler ComponentChanged { add { } remove { } }
            public event ComponentChangingEventHandler ComponentChanging { add { } remove { } }
            public event ComponentEventHandler ComponentRemoved { add { } remove { } }
            public event ComponentEventHandler ComponentRemoving { add { } remove { } }
            public event ComponentRenameEventHandler ComponentRename { add { } remove { } }
        }

        [Fact]
        public void ResetWorkingTimesVerb_AnnouncesTheChangeWhileTheCalendarIsStillAsItWas()
        {
            WorkCalendar cal = new WorkCalendar("Edited", null);
            cal.SetNonWorking(DayOfWeek.Monday);
            bool? mondayWhenChanging = null;
            ChangeSite site = new ChangeSite { Component = cal, Name = "workCalendar1" };
            site.Changing = delegate { mondayWhenChanging = cal.IsWorkingDay(DayOfWeek.Monday); };
            cal.Site = site;
            // The designer named on the calendar, found in its assembly as a design host would.
            string designerName = ((DesignerAttribute)TypeDescriptor.GetAttributes(cal)[typeof(DesignerAttribute)]).DesignerTypeName;
            IDesigner designer = (IDesigner)Activator.CreateInstance(typeof(WorkCalendar).Assembly.GetType(designerName));
            designer.Initialize(cal);

            designer.Verbs[1].Invoke();
            Assert.Equal(false, mondayWhenChanging);
            Assert.True(cal.IsWorkingDay(DayOfWeek.Monday));
        }
    }

    /// <summary>
    /// The component licence check of the Gantt controls that the program's timelines derive
    /// from: with no key and no licence resource, a ScheduleChart built at run time is refused.
    /// </summary>
    public class ILOGGanttLicenceTests
    {
        [Fact]
        public void ScheduleChart_BuiltWithoutAKey_IsRefused()
        {
            Assert.Throws<System.ComponentModel.LicenseException>(
                () => new ILOG.Views.Gantt.Windows.Forms.ScheduleChart());
        }
    }
}
