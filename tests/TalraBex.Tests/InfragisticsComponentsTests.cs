using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinSpellChecker;
using Xunit;

namespace TalraBex.Tests
{
	/// <summary>
	/// The spell checker that every title, bullet and grid text box registers with. The control meets its
	/// licence check at construction, so the checking code is driven from behind it: its engine, and the
	/// error, suggestion and change records that UltraSpellChecker builds from the engine's findings.
	/// </summary>
	public class SpellCheckerTests
	{
		/// <summary>
		/// Gives the tests UltraSpellChecker's way of collecting errors (ErrorCollection.Add keeps them
		/// once each, in text order).
		/// </summary>
		private class Errors : ErrorCollection
		{
			public void AddError(Error error) { this.Add(error); }
		}

		/// <summary>
		/// Checks the text as UltraSpellChecker.CheckTextSubString does: one Error for each bad word, with
		/// the engine's suggestions for it.
		/// </summary>
		private static Errors Check(ICheckerEngine engine, string text)
		{
			engine.Check(text);
			Errors errors = new Errors();
			BadWord word;
			while ((word = engine.NextBadWord()) != null)
				errors.AddError(new Error(word.Word, word.StartPosition, new SuggestionCollection(engine.FindSuggestions()), ErrorType.Spelling));
			return errors;
		}

		private static ICheckerEngine EngineWithDictionary(params string[] words)
		{
			string path = Path.GetTempFileName();
			File.WriteAllLines(path, words);
			SpellChecker engine = new SpellChecker();
			engine.DictFile = new DictFile(path);
			File.Delete(path);
			return engine;
		}

		[Fact]
		public void TheControlRefusesWithoutALicence()
		{
			Assert.Throws<LicenseException>(() => new UltraSpellChecker());
		}

		[Fact]
		public void MisspeltWordsAreFoundInPlaceWithSuggestions()
		{
			ICheckerEngine engine = EngineWithDictionary("this", "is", "a", "test", "text", "of", "the", "plan");

			Errors errors = Check(engine, "Ths is a tset of the plan.");

			Assert.Equal(2, errors.Count);
			Assert.Equal("Ths", errors[0].CheckedWord);
			Assert.Equal(0, errors[0].StartIndex);
			Assert.Contains("This", new ArrayList(errors[0].Suggestions).ToArray());
			Assert.Equal("tset", errors[1].CheckedWord);
			Assert.Equal(9, errors[1].StartIndex);
			Assert.Equal(12, errors[1].EndIndex);
			Assert.True(errors[1].ContainsIndex(12));
			Assert.False(errors[1].ContainsIndex(13));
			Assert.Equal("test", errors[1].Suggestions[0]);
		}

		[Fact]
		public void CorrectTextGivesNoErrorsAndAnAddedWordIsNoLongerAnError()
		{
			ICheckerEngine engine = EngineWithDictionary("the", "plan", "is", "ready");

			Assert.Equal(0, Check(engine, "The plan is ready.").Count);
			Assert.Equal(1, Check(engine, "The Gantt plan is ready.").Count);

			Assert.True(engine.AddWord("Gantt"));
			Assert.False(engine.AddWord("Gantt"));
			Assert.Equal(0, Check(engine, "The Gantt plan is ready.").Count);
		}

		[Fact]
		public void SuggestionsAreKeptOnceEachInTheirOrder()
		{
			SuggestionCollection suggestions = new SuggestionCollection(new[] { "test", "text", "test", "tent" });

			Assert.Equal(3, suggestions.Count);
			Assert.Equal("test", suggestions[0]);
			Assert.Equal("text", suggestions[1]);
			Assert.Equal("tent", suggestions[2]);
		}

		[Fact]
		public void ATypedChangeIsFoundBetweenTheOldAndNewText()
		{
			TextChangeInfo insertion = TextChangeInfo.GetChange("abXYc", "abc");
			Assert.Equal(2, insertion.StartChangeIndex);
			Assert.Equal(3, insertion.EndChangeIndex);
			Assert.Equal(2, insertion.Magnitude);

			TextChangeInfo deletion = TextChangeInfo.GetChange("abd", "abcd");
			Assert.Equal(2, deletion.StartChangeIndex);
			Assert.Equal(2, deletion.EndChangeIndex);
			Assert.Equal(-1, deletion.Magnitude);

			TextChangeInfo none = TextChangeInfo.GetChange("same", "same");
			Assert.Equal(0, none.Magnitude);
			Assert.Equal(0, none.EndChangeIndex);
		}
	}

	/// <summary>
	/// UltraListView items with their check boxes, as the dialogues use them (the calendar export and
	/// unhide lists: items added with a value, checked, and read back through CheckedItems).
	/// </summary>
	public class ListViewCheckedItemsTests
	{
		private static UltraListView CheckedList()
		{
			UltraListView list = new UltraListView();
			list.View = UltraListViewStyle.List;
			list.ViewSettingsList.CheckBoxStyle = CheckBoxStyle.CheckBox;
			return list;
		}

		[Fact]
		public void CheckedItemsHoldTheCheckedOnesInListOrder()
		{
			using (UltraListView list = CheckedList())
			{
				UltraListViewItem first = list.Items.Add("a", "first");
				UltraListViewItem second = list.Items.Add("b", "second");
				UltraListViewItem third = list.Items.Add("c", "third");

				third.CheckState = CheckState.Checked;
				first.CheckState = CheckState.Checked;

				Assert.Equal(3, list.Items.Count);
				Assert.Equal(2, list.CheckedItems.Count);
				Assert.Same(first, list.CheckedItems[0]);
				Assert.Same(third, list.CheckedItems[1]);
				Assert.False(list.CheckedItems.Contains(second));
				Assert.Equal("third", list.CheckedItems[1].Value);

				first.CheckState = CheckState.Unchecked;
				Assert.Equal(1, list.CheckedItems.Count);
				Assert.Same(third, list.CheckedItems[0]);
			}
		}

		[Fact]
		public void AnItemCheckedBeforeItJoinsTheListIsCheckedInIt()
		{
			using (UltraListView list = CheckedList())
			{
				UltraListViewItem item = new UltraListViewItem("value", (UltraListViewSubItem[])null);
				item.CheckState = CheckState.Checked;

				list.Items.Add(item);

				Assert.Same(list, item.Control);
				Assert.True(list.CheckedItems.Contains(item));
			}
		}

		[Fact]
		public void TheChangingEventCanRefuseOrChangeTheNewState()
		{
			using (UltraListView list = CheckedList())
			{
				UltraListViewItem item = list.Items.Add("a", "first");
				int changed = 0;
				list.ItemCheckStateChanged += delegate { changed++; };

				ItemCheckStateChangingEventHandler refuse = delegate(object sender, ItemCheckStateChangingEventArgs e) { e.Cancel = true; };
				list.ItemCheckStateChanging += refuse;
				item.CheckState = CheckState.Checked;
				Assert.Equal(CheckState.Unchecked, item.CheckState);
				Assert.Equal(0, list.CheckedItems.Count);
				Assert.Equal(0, changed);
				list.ItemCheckStateChanging -= refuse;

				list.ItemCheckStateChanging += delegate(object sender, ItemCheckStateChangingEventArgs e) { e.NewValue = CheckState.Indeterminate; };
				item.CheckState = CheckState.Checked;
				Assert.Equal(CheckState.Indeterminate, item.CheckState);
				Assert.Equal(1, changed);
			}
		}

		[Fact]
		public void ARemovedItemLeavesTheCheckedItemsUnchecked()
		{
			using (UltraListView list = CheckedList())
			{
				UltraListViewItem first = list.Items.Add("a", "first");
				UltraListViewItem second = list.Items.Add("b", "second");
				first.CheckState = CheckState.Checked;
				second.CheckState = CheckState.Checked;

				list.Items.Remove(first);

				Assert.Equal(1, list.Items.Count);
				Assert.Null(first.Control);
				Assert.Equal(CheckState.Unchecked, first.CheckState);
				Assert.Equal(1, list.CheckedItems.Count);
				Assert.Same(second, list.CheckedItems[0]);

				list.Items.Clear();
				Assert.Equal(0, list.CheckedItems.Count);
			}
		}
	}

	/// <summary>
	/// UltraListView's view settings as they are saved and reset, its accessible objects while the
	/// control has no layout to navigate, and an item's measured text size.
	/// </summary>
	public class ListViewSettingsTests
	{
		private const System.Reflection.BindingFlags Internal = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;

		private static object Read(object target, string name)
		{
			return target.GetType().GetProperty(name, Internal).GetValue(target, null);
		}

		[Fact]
		public void TheListTextSizeIsRemeasuredAfterTheIconicOneIsRead()
		{
			using (UltraListView list = new UltraListView())
			{
				UltraListViewItem item = list.Items.Add("a", "x");
				int before = ((System.Drawing.Size)Read(item, "TextSizeList")).Width;

				item.Value = "a text many times longer than the first";
				object versions = typeof(UltraListView).GetField("versionNumberManager", Internal).GetValue(list);
				versions.GetType().GetMethod("DirtyAll").Invoke(versions, null);
				Read(item, "TextSizeIconic");

				Assert.True(((System.Drawing.Size)Read(item, "TextSizeList")).Width > before);
			}
		}

		[Fact]
		public void ChangedViewSettingsAreSavedAndComeBack()
		{
			using (UltraListView list = new UltraListView())
			{
				list.ViewSettingsTiles.NullText = "(none)";
				Assert.True(list.ViewSettingsTiles.ShouldSerialize());

				BinaryFormatter formatter = new BinaryFormatter();
				MemoryStream stream = new MemoryStream();
				formatter.Serialize(stream, list.ViewSettingsTiles);
				stream.Position = 0;
				Assert.Equal("(none)", ((UltraListViewTilesSettings)formatter.Deserialize(stream)).NullText);

				list.ViewSettingsDetails.ColumnHeaderBorderStyle = UIElementBorderStyle.Solid;
				Assert.True(list.ViewSettingsDetails.ShouldSerialize());
				list.ViewSettingsDetails.Reset();
				Assert.Equal(UIElementBorderStyle.Default, list.ViewSettingsDetails.ColumnHeaderBorderStyle);
			}
		}

		[Fact]
		public void SpatialNavigationWithoutALayoutFindsNothing()
		{
			using (UltraListView list = new UltraListView())
			{
				UltraListViewItem item = list.Items.Add("a", "first");

				Assert.Null(item.AccessibilityObject.Navigate(AccessibleNavigation.Down));
				Assert.Null(list.MainColumn.AccessibilityObject.Navigate(AccessibleNavigation.Right));
			}
		}
	}
}

namespace TalraBex.Tests
{
	using System;
	using System.Reflection;
	using Infragistics.Win.UltraWinSchedule;
	using Infragistics.Win.UltraWinSchedule.DayView;
	using Infragistics.Win.UltraWinSchedule.MonthViewMulti;

	/// <summary>
	/// The schedule component's day view and month views: the borders, rows and resizing of all-day events,
	/// working hours, the month headers' scroll buttons, and selection by accessibility clients and by
	/// ranges of weeks and holidays.
	/// </summary>
	public class ScheduleTests
	{
		[Fact]
		public void AnAllDayEventEndingAtTheNextMidnightHasItsRightBorder()
		{
			using (UltraDayView dayView = new UltraDayView())
			{
				int last = dayView.VisibleDays.Count - 1;
				DateTime date = dayView.VisibleDays[last].Date;
				Appointment appointment = dayView.CalendarInfo.Appointments.Add(date, date.AddDays(1), "Workshop");
				appointment.AllDayEvent = true;

				AllDayEventUIElement element = new AllDayEventUIElement(dayView.UIElement, appointment, last, last);

				Assert.Equal(Border3DSide.Right, element.BorderSides & Border3DSide.Right);
			}
		}

		[Fact]
		public void AnAllDayEventEndingAtTheNextMidnightLeavesThatDaysRowFree()
		{
			using (UltraDayView dayView = new UltraDayView())
			{
				DateTime date = new DateTime(2024, 3, 4);
				dayView.CalendarInfo.SelectedDateRanges.Add(dayView.CalendarInfo.GetDay(date, true));
				dayView.CalendarInfo.SelectedDateRanges.Add(dayView.CalendarInfo.GetDay(date.AddDays(1), true));
				Appointment first = dayView.CalendarInfo.Appointments.Add(date, date.AddDays(1), "First");
				first.AllDayEvent = true;
				Appointment next = dayView.CalendarInfo.Appointments.Add(date.AddDays(1), date.AddDays(2), "Next");
				next.AllDayEvent = true;

				object manager = typeof(UltraDayView).GetProperty("AllDayEventManager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dayView, null);
				IEnumerable events = (IEnumerable)manager.GetType().GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager, null);
				foreach (object allDayEvent in events)
					Assert.Equal(0, (int)allDayEvent.GetType().GetProperty("Row", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(allDayEvent, null));
			}
		}

		[Theory]
		[InlineData(2, 1)]
		[InlineData(5, 2)]
		public void AnAllDayEventOverSeveralDaysEndsOnTheLastVisibleDayItCovers(int days, int lastCoveredDay)
		{
			using (UltraDayView dayView = new UltraDayView())
			{
				DateTime date = new DateTime(2024, 3, 4);
				for (int i = 0; i < 3; i++)
					dayView.CalendarInfo.SelectedDateRanges.Add(dayView.CalendarInfo.GetDay(date.AddDays(i), true));
				Appointment appointment = dayView.CalendarInfo.Appointments.Add(date, date.AddDays(days), "Conference");
				appointment.AllDayEvent = true;

				object manager = typeof(UltraDayView).GetProperty("AllDayEventManager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dayView, null);
				IEnumerable events = (IEnumerable)manager.GetType().GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager, null);
				object allDayEvent = Assert.Single(System.Linq.Enumerable.Cast<object>(events));
				Assert.Equal(dayView.VisibleDays.IndexOf(date.AddDays(lastCoveredDay)), (int)allDayEvent.GetType().GetProperty("EndDay", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(allDayEvent, null));
			}
		}

		[Fact]
		public void EscapeBeforeAnAllDayResizeStartedChangesNothing()
		{
			using (UltraDayView dayView = new UltraDayView())
			{
				DateTime date = dayView.VisibleDays[0].Date;
				Appointment appointment = dayView.CalendarInfo.Appointments.Add(date, date.AddDays(1), "Workshop");
				appointment.AllDayEvent = true;
				ResizableAllDayEventUIElement edge = new ResizableAllDayEventUIElement(dayView.UIElement, appointment);

				// The edge took the capture on a mouse down with no day under the pointer, so no
				// resize began; Escape then aborts the capture.
				typeof(ResizableAllDayEventUIElement).GetMethod("OnCaptureAborted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(edge, null);

				Assert.Equal(date, appointment.StartDateTime);
				Assert.Equal(date.AddDays(1), appointment.EndDateTime);
			}
		}

		[Fact]
		public void TheSlotAtTheEndOfTheWorkDayIsNotAWorkingHour()
		{
			using (UltraDayView dayView = new UltraDayView())
			{
				MethodInfo isWorking = typeof(UltraDayView).GetMethod("IsTimeSlotInWorkingHour", BindingFlags.Instance | BindingFlags.NonPublic);
				DateTime monday = DateTime.Today.AddDays(((int)System.DayOfWeek.Monday - (int)DateTime.Today.DayOfWeek + 7) % 7);
				Func<int, bool> working = hour =>
				{
					foreach (TimeSlot slot in dayView.TimeSlots)
						if (slot.StartTime.Hour == hour && slot.StartTime.Minute == 0)
							return (bool)isWorking.Invoke(dayView, new object[] { slot, null, monday });
					throw new InvalidOperationException("no slot at " + hour);
				};

				Assert.True(working(8));
				Assert.True(working(16));
				Assert.False(working(17));
			}
		}

		[Fact]
		public void AnAccessibleAddOrRemoveChangesOnlyThatAppointment()
		{
			using (UltraDayView dayView = new UltraDayView())
			{
				DateTime date = dayView.VisibleDays[0].Date;
				Appointment first = dayView.CalendarInfo.Appointments.Add(date.AddHours(9), date.AddHours(10), "First");
				Appointment second = dayView.CalendarInfo.Appointments.Add(date.AddHours(11), date.AddHours(12), "Second");
				MethodInfo process = typeof(UltraDayView).GetNestedType("DayViewAccessibleObject", BindingFlags.NonPublic)
					.GetMethod("ProcessSelection", BindingFlags.Static | BindingFlags.NonPublic);
				Action<Appointment, AccessibleSelection> select = (appointment, flags) => process.Invoke(null, new object[] { dayView, appointment, flags });

				select(first, AccessibleSelection.TakeSelection);
				select(second, AccessibleSelection.AddSelection);
				Assert.True(dayView.CalendarInfo.SelectedAppointments.Contains(first));
				Assert.True(dayView.CalendarInfo.SelectedAppointments.Contains(second));

				select(first, AccessibleSelection.RemoveSelection);
				Assert.False(dayView.CalendarInfo.SelectedAppointments.Contains(first));
				Assert.True(dayView.CalendarInfo.SelectedAppointments.Contains(second));
			}
		}

		[Fact]
		public void WeekRangesSelectAndUnselectFromEitherEnd()
		{
			using (UltraMonthViewSingle monthView = new UltraMonthViewSingle())
			{
				ISelectionManager selection = monthView;
				UltraCalendarInfo calendar = monthView.CalendarInfo;
				DateTime start = new DateTime(2024, 3, 4);
				Week first = calendar.GetWeek(start);
				Week second = calendar.GetWeek(start.AddDays(7));

				selection.SetPivotItem(first, false);
				selection.SelectRange(second, false);
				Assert.Equal(14, calendar.SelectedDateRanges.SelectedDaysCount);

				selection.SetPivotItem(second, false);
				selection.UnselectRange(first, false);
				Assert.Equal(0, calendar.SelectedDateRanges.SelectedDaysCount);

				selection.SetPivotItem(calendar.GetDay(start, true), false);
				Assert.False(selection.SelectRange(second, false));
				Assert.False(selection.UnselectRange(second, false));
			}
		}

		[Fact]
		public void MonthButtonsAlignedToTheHeadersFollowTheTopRightOneAndMakeNoYearButton()
		{
			using (UltraMonthViewMulti monthView = new UltraMonthViewMulti())
			{
				monthView.Size = new System.Drawing.Size(500, 200);
				monthView.MonthDimensions = new System.Drawing.Size(2, 1);
				monthView.YearScrollButtonsVisible = false;
				UIElement main = new UltraMonthViewMultiUIElement(monthView);
				main.Rect = new System.Drawing.Rectangle(0, 0, 500, 200);
				System.Drawing.Rectangle header = main.GetDescendant(typeof(MonthUIElement), monthView.VisibleMonths[0, 1]).GetDescendant(typeof(MonthHeaderAreaUIElement)).RectInsideBorders;

				typeof(MonthViewMultiScrollButtonUIElementBase).GetMethod("PositionElementHelper", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] {
					main, monthView, true, false, 12, true, main.Rect, 0, new System.Drawing.Size(2, 2), main.Rect.Width, null });

				Assert.Null(main.GetDescendant(typeof(YearScrollButtonUIElement)));
				UIElement right = null;
				foreach (UIElement button in main.ChildElements)
					if (button is MonthScrollButtonUIElement && ((MonthScrollButtonUIElement)button).ScrollButtonType == ScrollButton.Right)
						right = button;
				Assert.Equal(header.Right - 14, right.Rect.X);
			}
		}

		[Fact]
		public void AHolidayRangeIsSelectedWhateverOrderTheHolidaysWereAddedIn()
		{
			using (UltraMonthViewSingle monthView = new UltraMonthViewSingle())
			{
				ISelectionManager selection = monthView;
				HolidaysCollection holidays = monthView.CalendarInfo.Holidays;
				Holiday later = holidays.Add(new DateTime(2024, 3, 20), "Later");
				Holiday pivot = holidays.Add(new DateTime(2024, 3, 4), "Pivot");
				Holiday between = holidays.Add(new DateTime(2024, 3, 6), "Between");
				Holiday end = holidays.Add(new DateTime(2024, 3, 8), "End");

				selection.SetPivotItem(pivot, false);
				selection.SelectRange(end, false);

				Assert.True(pivot.Selected);
				Assert.True(between.Selected);
				Assert.True(end.Selected);
				Assert.False(later.Selected);
			}
		}
	}
}
