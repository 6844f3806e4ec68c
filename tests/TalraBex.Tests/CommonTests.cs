using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using TalraBex.Common.MessageBox;
using TalraBex.Common;
using TalraBex.Common.Email;
using TalraBex.Language;
using TalraBex.ResizeLib;
using Xunit;

namespace TalraBex.Tests
{
	public class VCardTests
	{
		[Fact]
		public void EmptyFileGivesAnEmptyContact()
		{
			string file = Path.GetTempFileName();
			try
			{
				VCardParser parser = new VCardParser(file);
				parser.Parse();
				Assert.NotNull(parser.Contact);
				Assert.Null(parser.Contact.Name);
				Assert.Null(parser.Contact.EmailAddress);
			}
			finally
			{
				File.Delete(file);
			}
		}
	}

	public class DateFormatTests
	{
		private static readonly int sGB = new CultureInfo("en-GB").LCID;

		private static void InGB(Action xiTest)
		{
			CultureInfo lCulture = Thread.CurrentThread.CurrentCulture;
			DayOfWeek lFirstDay = DateFormat.FirstDayInWorkingWeek;
			try
			{
				Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
				DateFormat.ResetCaches(sGB);
				xiTest();
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = lCulture;
				DateFormat.FirstDayInWorkingWeek = lFirstDay;
			}
		}

		[Theory]
		[InlineData(eDateFormatConsumer.TimescaleRowDay)]
		[InlineData(eDateFormatConsumer.TimescaleRowWeek)]
		[InlineData(eDateFormatConsumer.TimescaleRowMonth)]
		[InlineData(eDateFormatConsumer.TimescaleRowQuarter)]
		[InlineData(eDateFormatConsumer.TimescaleRowYear)]
		[InlineData(eDateFormatConsumer.ALoTEvent)]
		[InlineData(eDateFormatConsumer.ALoTTimescale1Week)]
		[InlineData(eDateFormatConsumer.ALoTTimescale4Week)]
		public void EachTimelineConsumerHasItsDefaultFormatFirstAndFormatsWithIt(eDateFormatConsumer xiConsumer)
		{
			InGB(delegate
			{
				ArrayList lFormats = DateFormat.GetDateFormats(sGB, xiConsumer);
				Assert.True(lFormats.Count > 1);
				TalraBexDateFormat lDefault = DateFormat.GetDefaultFormat(xiConsumer);
				Assert.Same(lFormats[0], lDefault);
				Assert.NotEqual("", lDefault.Format);
				Assert.All(lFormats.ToArray(), f => Assert.IsType<TalraBexDateFormat>(f));
				Assert.NotEmpty(DateFormat.GetFormattedDate(new DateTime(2026, 3, 2), lDefault));
			});
		}

		[Fact]
		public void WeekAndYearPrefixesFormatTheWeekAroundTheDate()
		{
			InGB(delegate
			{
				DateFormat.FirstDayInWorkingWeek = DayOfWeek.Monday;
				DateFormat.WeekOneDate = new DateTime(2024, 1, 1);
				TalraBexDateFormat lFormat = new TalraBexDateFormat("dd MMM");
				DateTime lMonday = new DateTime(2026, 3, 2);

				Assert.Equal("w/c 02 Mar", DateFormat.GetFormattedDate(lMonday, new DatePrefix("w/c", eDatePrefixType.WeekCommencing), lFormat));
				Assert.Equal("w/e 08 Mar", DateFormat.GetFormattedDate(lMonday, new DatePrefix("w/e", eDatePrefixType.WeekEnding), lFormat));
				Assert.Equal("Week 10", DateFormat.GetFormattedDate(lMonday, new DatePrefix("Week ", eDatePrefixType.WeekNumber), lFormat));
				Assert.Equal("Year 3", DateFormat.GetFormattedDate(lMonday, new DatePrefix("Year ", eDatePrefixType.YearNumber), lFormat));
				Assert.Equal("02 Mar", DateFormat.GetFormattedDate(lMonday, DateFormat.GetDefaultPrefix(eDateFormatConsumer.TimescaleRowWeek), lFormat));
				Assert.Contains(DateFormat.GetDatePrefixes(sGB, eDateFormatConsumer.TimescaleRowWeek).ToArray(),
					p => ((DatePrefix)p).Type == eDatePrefixType.WeekCommencing);
			});
		}

		[Fact]
		public void WeekNumberFollowsTheFirstWorkingDay()
		{
			DayOfWeek lFirstDay = DateFormat.FirstDayInWorkingWeek;
			try
			{
				DateFormat.FirstDayInWorkingWeek = DayOfWeek.Monday;
				Assert.Equal(1, DateFormat.WeekNumber(new DateTime(2026, 1, 1)));
				Assert.Equal(53, DateFormat.WeekNumber(new DateTime(2026, 12, 31)));
				Assert.Equal(1, DateFormat.WeekNumber(new DateTime(2024, 12, 30)));
			}
			finally
			{
				DateFormat.FirstDayInWorkingWeek = lFirstDay;
			}
		}
	}

	public class CollectionTests
	{
		private class ByFirst : IComparer
		{
			public int Compare(object x, object y)
			{
				return ((int)((Pair)x).First).CompareTo((int)((Pair)y).First);
			}
		}

		[Fact]
		public void StableSortKeepsEqualKeysInTheirOrder()
		{
			Pair[] lItems = { new Pair(2, "a"), new Pair(1, "b"), new Pair(2, "c"), new Pair(1, "d"), new Pair(2, "e"), new Pair(0, "f") };
			ArrayList lSorted = StableSort.Sort(lItems, new ByFirst());
			string lOrder = "";
			foreach (Pair lPair in lSorted)
			{
				lOrder += lPair.Second;
			}
			Assert.Equal("fbdace", lOrder);
			Assert.Empty(StableSort.Sort(new object[0], new ByFirst()));
		}

		public class Item
		{
			public Item(string xiName, int xiSize) { Name = xiName; Size = xiSize; }
			public string Name { get; set; }
			public int Size { get; set; }
		}

		[Fact]
		public void FilterKeepsOnlyTheMatchingItems()
		{
			Item lSmall = new Item("small", 1), lMiddle = new Item("middle", 5), lLarge = new Item("large", 9), lOther = new Item("small", 5);
			FilterableCollection lItems = new FilterableCollection();
			lItems.Add(lSmall);
			lItems.Add(lMiddle);
			lItems.Add(lLarge);
			lItems.Add(lOther);
			lItems.Add("not an item");

			FilterableCollection lByName = lItems.Filter(new TalraBexPropertyFilter("small", "Name", typeof(Item)));
			Assert.Equal(new object[] { lSmall, lOther }, lByName.Cast());
			FilterableCollection lBySize = lItems.Filter(new TalraBexPropertyRangeFilter(2, 5, typeof(Item).GetProperty("Size")));
			Assert.Equal(new object[] { lMiddle, lOther }, lBySize.Cast());
			Assert.Equal(new object[] { lLarge }, lItems.Filter(new TalraBexObjectFilter(lLarge)).Cast());
			Assert.Equal(5, lItems.Filter(null).Count);
			Assert.Equal(0, lItems.Filter(new TalraBexPropertyFilter("small", "NoSuchProperty", typeof(Item))).Count);

			lItems.Insert(0, lLarge);
			Assert.Equal(5, lItems.Count);
		}
	}

	internal static class FilterableCollectionExtensions
	{
		public static object[] Cast(this FilterableCollection xiItems)
		{
			object[] lItems = new object[xiItems.Count];
			xiItems.CopyTo(lItems, 0);
			return lItems;
		}
	}

	public class EmailManagerTests
	{
		[Fact]
		public void SentMessageArrivesInTheOutboxWithItsAttachment()
		{
			string lOutbox = Path.Combine(Path.GetTempPath(), "TalraBexOutbox" + Guid.NewGuid().ToString("N"));
			string lAttachment = Path.Combine(Path.GetTempPath(), "TalraBexAttachment.txt");
			File.WriteAllText(lAttachment, "attached text");
			Environment.SetEnvironmentVariable("MAPI_OUTBOX", lOutbox);
			try
			{
				EmailManager.Instance.SendMail("someone@example.com", "other@example.com", new string[] { lAttachment }, "The subject", "The body", true);

				string[] lMessages = Directory.GetDirectories(lOutbox);
				Assert.Single(lMessages);
				string lText = File.ReadAllText(Path.Combine(lMessages[0], "message.txt"));
				Assert.Contains("To: someone@example.com", lText);
				Assert.Contains("Cc: other@example.com", lText);
				Assert.Contains("Subject: The subject", lText);
				Assert.Contains("The body", lText);
				Assert.Equal("attached text", File.ReadAllText(Path.Combine(lMessages[0], "TalraBexAttachment.txt")));
			}
			finally
			{
				Environment.SetEnvironmentVariable("MAPI_OUTBOX", null);
				File.Delete(lAttachment);
				if (Directory.Exists(lOutbox))
				{
					Directory.Delete(lOutbox, true);
				}
			}
		}
	}

	/// <summary>
	/// The message box that a grid's delete asks with (GridBase): the answer given with its "always"
	/// box ticked is kept in the settings and given again without showing the box.
	/// </summary>
	public class SuppressibleMessageBoxTests
	{
		private const string NAME = "DeleteItemTest";

		private static DialogResult Ask(EventHandler xiWhenShown)
		{
			using (SuppressibleMessageBox lBox = new SuppressibleMessageBox("Delete the item?", "Delete", MessageBoxButtons.YesNo, new DialogResult[] { DialogResult.Yes }, DialogResult.No, NAME))
			{
				lBox.Shown += xiWhenShown;
				return lBox.ShowDialog();
			}
		}

		[Fact]
		public void AnAnswerMadeTheDefaultIsGivenAgainWithoutShowing()
		{
			try
			{
				Assert.Equal(DialogResult.Yes, Ask(delegate(object xiBox, EventArgs xiArgs)
				{
					Form lBox = (Form) xiBox;
					lBox.Controls.OfType<CheckBox>().Single().Checked = true;
					lBox.Controls.OfType<Button>().Single(xiButton => xiButton.DialogResult == DialogResult.Yes).PerformClick();
				}));
				Assert.Equal(DialogResult.Yes, Ask(delegate { throw new InvalidOperationException("shown again"); }));
			}
			finally
			{
				using (RegistryKey lKey = Registry.CurrentUser.OpenSubKey(@"Software\BrisaNo\UserData\" + TalraBex.Language.Strings.CFG_SUPPRESS_RESULT_KEY, true))
				{
					lKey?.DeleteValue(NAME, false);
				}
			}
		}
	}

	/// <summary>
	/// The variable string table's tokens, as the terminology options page lists them: one whose hidden
	/// entry holds true is reported hidden.
	/// </summary>
	public class VarLanguageItemTests
	{
		[Fact]
		public void ATokenWhoseHiddenEntryHoldsTrueIsReportedHidden()
		{
			StringCache.VarLanguageItem lItem = StringCache.Instance.GetVarLanguageItem("APPLICATION");
			Assert.Equal("Project Planner", lItem.Value);
			Assert.True(lItem.Hidden);
		}
	}

	/// <summary>
	/// The data screen size that the pages are laid out in, worked out from the size of the data screen's
	/// panel each time it is resized.
	/// </summary>
	public class ResizeManagerTests
	{
		[Fact]
		public void ThePanelsHeightIsKeptWhenItGrowsFromASmallScreen()
		{
			FieldInfo[] lFields = typeof(ResizeManager).GetFields(BindingFlags.NonPublic | BindingFlags.Static);
			object[] lSaved = Array.ConvertAll(lFields, xiField => xiField.GetValue(null));
			ResizeManager.Instance.StartResize();
			try
			{
				using (Panel lPanel = new Panel())
				{
					ResizeManager.DataScreen_Resize(lPanel, new SlideSizeChangedEventArgs(new Size(800, 600)));
					ResizeManager.DataScreen_Resize(lPanel, new SlideSizeChangedEventArgs(new Size(1200, 800)));
					Assert.Equal(new Size(1127, 800), ResizeManager.DataScreenSize);
				}
			}
			finally
			{
				for (int i = 0; i < lFields.Length; i++)
				{
					lFields[i].SetValue(null, lSaved[i]);
				}
			}
		}
	}
}
