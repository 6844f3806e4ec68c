using System;
using System.Globalization;
using Microsoft.Win32;
using TalraBex.ConfigLibrary;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.Comparers;
using TalraBex.DataModel.Objects;
using Xunit;

namespace TalraBex.Tests
{
	public class LicenseManagerTests : IDisposable
	{
		private const string CATEGORY = "Licensing";
		private const string KEY = @"Software\BrisaNo\UserData\Licensing";
		private readonly object mSavedStart;
		private readonly object mSavedLastUsed;

		public LicenseManagerTests()
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KEY))
			{
				mSavedStart = key.GetValue("TrialStart");
				mSavedLastUsed = key.GetValue("LastUsed");
				key.DeleteValue("TrialStart", false);
				key.DeleteValue("LastUsed", false);
			}
		}

		public void Dispose()
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KEY))
			{
				key.DeleteValue("TrialStart", false);
				key.DeleteValue("LastUsed", false);
				if (mSavedStart != null) key.SetValue("TrialStart", mSavedStart);
				if (mSavedLastUsed != null) key.SetValue("LastUsed", mSavedLastUsed);
			}
		}

		private static string Days(int xiDays)
		{
			return DateTime.UtcNow.AddDays(xiDays).ToString("o", CultureInfo.InvariantCulture);
		}

		[Fact]
		public void NewInstallationRunsAsAValidTrial()
		{
			Assert.True(LicenseManager.Instance.TrialMode());
			Assert.True(LicenseManager.Instance.LicenseValid());
			Assert.Equal(LicenseManager.TRIAL_DAYS, LicenseManager.Instance.TrialDaysLeft());
			Assert.NotNull(LicenseManager.Instance.LicenseKeyText);
		}

		[Fact]
		public void TrialPastItsLengthIsNotValid()
		{
			Config.Instance.WriteString("TrialStart", CATEGORY, Days(-(LicenseManager.TRIAL_DAYS + 1)), false);
			Assert.False(LicenseManager.Instance.LicenseValid());
			Assert.True(LicenseManager.Instance.TrialMode());
		}

		[Fact]
		public void ClockSetBackOrStartMovedAheadGivesNoDaysBack()
		{
			// The last use lies past the trial's end: turning the clock back does not help.
			Config.Instance.WriteString("TrialStart", CATEGORY, Days(-10), false);
			Config.Instance.WriteString("LastUsed", CATEGORY, Days(LicenseManager.TRIAL_DAYS), false);
			Assert.False(LicenseManager.Instance.LicenseValid());

			// A start dated in the future is not one the installation recorded.
			Config.Instance.WriteString("LastUsed", CATEGORY, Days(-1), false);
			Config.Instance.WriteString("TrialStart", CATEGORY, Days(5), false);
			Assert.False(LicenseManager.Instance.LicenseValid());
		}

		[Fact]
		public void DeactivationIsRefused()
		{
			Assert.NotEqual(LicenseManager.eDeactivationStatus.SUCCEEDED, LicenseManager.Instance.Deactivate());

			DeactivationException unlicensed = Assert.Throws<DeactivationException>(() => LicenseManager.Instance.DeactivateManually("1234-5678"));
			Assert.Equal(LicenseManager.eDeactivationStatus.UnlicensedComputer, unlicensed.DeactivationStatus);

			DeactivationException empty = Assert.Throws<DeactivationException>(() => LicenseManager.Instance.DeactivateManually(""));
			Assert.Equal(LicenseManager.eDeactivationStatus.InvalidChallenge, empty.DeactivationStatus);
		}
	}

	[Collection("DataModel")]
	public class ClipboardTests : IDisposable
	{
		public void Dispose()
		{
			Interface.Instance.CloseFile();
		}

		[Fact]
		public void AnAdvertisingUnitIsLeftOutAndTheItemsAfterItAreCopied()
		{
			Interface.Instance.CreateNewProject(true, null);
			ActivityGroup lUnit = (ActivityGroup) Interface.Instance.CreateObjectFromType(typeof(ActivityGroup), Guid.NewGuid(), false);
			lUnit.Type = eActivityGroupType.AdvertisingUnit;
			ActivityGroup lGroup = (ActivityGroup) Interface.Instance.CreateObjectFromType(typeof(ActivityGroup), Guid.NewGuid(), false);

			Assert.True(TalraBexClipboard.Instance.Put(new ProjectDataObjectBase[] { lUnit, lGroup }, "text", "html", TalraBex.DataModel.UIState.eViewType.Timeline));
			TalraBexClipboardItem[] lItems = (TalraBexClipboardItem[]) TalraBexClipboard.Instance.Get(false);
			Assert.Single(lItems);
			Assert.Equal(lGroup.Guid, lItems[0].DataItem.Guid);
		}
	}

	/// <summary>
	/// Sort numbers and sorts of the project's items, on a new project.
	/// </summary>
	[Collection("DataModel")]
	public class ProjectSortTests : IDisposable
	{
		public class Item
		{
			public string Name { get; set; }
			public DateTime? Due { get; set; }
			public Item Next { get; set; }
		}

		public void Dispose()
		{
			Interface.Instance.CloseFile();
		}

		[Fact]
		public void TheOnlyIssueKeepsTheSortNumberItIsGiven()
		{
			Project lProject = Interface.Instance.CreateNewProject(true, null);
			Issue lIssue = lProject.IssuesRoot.CreateItem(Guid.NewGuid());
			lIssue.Name = "Late delivery of bricks";
			lProject.Issues.Add(lIssue);

			lIssue.IssueLogCurrentUDSO = 1;

			Assert.Equal(1, lIssue.IssueLogCurrentUDSO);
		}

		[Fact]
		public void ItemsWithoutAValueSortFirst()
		{
			Item lUndated = new Item { Name = "Roof", Next = null };
			Item lDated = new Item { Name = "Roof", Due = new DateTime(2024, 4, 8), Next = new Item { Name = "Floor" } };

			// The name ties, so the due date decides.
			GenericPropertyComparer lByNameThenDue = new GenericPropertyComparer(typeof(Item),
				new[] { typeof(Item).GetProperty("Name"), typeof(Item).GetProperty("Due") }, true, true);
			Assert.True(lByNameThenDue.Compare(lUndated, lDated) < 0);
			Assert.True(lByNameThenDue.Compare(lDated, lUndated) > 0);

			// The name of the next item, which the first one lacks.
			GenericPropertyComparer lByNextName = new GenericPropertyComparer(typeof(Item),
				new[] { typeof(Item).GetProperty("Next"), typeof(Item).GetProperty("Name") }, true);
			Assert.True(lByNextName.Compare(lUndated, lDated) < 0);
			Assert.True(lByNextName.Compare(lDated, lUndated) > 0);
		}

		[Fact]
		public void ANewStatusReportIsUpdatedFromTheProject()
		{
			Project lProject = Interface.Instance.CreateNewProject(true, null);
			StatusReport lReport = lProject.StatusReportsRoot.CreateItem(Guid.NewGuid());

			lReport.UpdateReportFromProjectData();

			Assert.Null(lReport.ActivityGroups);
		}
	}
}
