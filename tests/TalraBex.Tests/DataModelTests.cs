using System;
using System.IO;
using System.Xml;
using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using Xunit;

namespace TalraBex.Tests
{
	/// <summary>
	/// The project file (.pxp): a project saved through Interface.SaveProjectToFile and opened
	/// again through LoadProjectFromFile, as the program's File menu does.
	/// </summary>
	[Collection("DataModel")]
	public class ProjectFileTests : IDisposable
	{
		private readonly string mFile;

		public ProjectFileTests()
		{
			mFile = Path.Combine(Path.GetTempPath(), "DataModelTests_" + Guid.NewGuid().ToString("N") + ".pxp");
		}

		public void Dispose()
		{
			Interface.Instance.CloseFile();
			if (File.Exists(mFile))
			{
				File.Delete(mFile);
			}
		}

		private static Project NewProject()
		{
			return Interface.Instance.CreateNewProject(true, null);
		}

		private static ActivityGroup AddActivityGroup(Project xiProject, string xiTitle, DateTime xiStart)
		{
			ActivityGroup lGroup = xiProject.ActivityGroupsRoot.CreateItem(Guid.NewGuid());
			lGroup.Title = xiTitle;
			lGroup.Type = eActivityGroupType.Normal;
			lGroup.StartDate = xiStart;
			lGroup.EndDate = xiStart.AddDays(20);
			lGroup.ResponsibleContact = xiProject.Contacts[0];
			lGroup.TimelineRow = xiProject.TimelineRows[1];

			SubActivityGroup lSub = xiProject.SubActivityGroupsRoot.CreateItem(Guid.NewGuid());
			lSub.Title = xiTitle + " activities";
			lSub.StartDate = lGroup.StartDate;
			lSub.EndDate = lGroup.EndDate;
			lGroup.SubActivityGroups.Add(lSub);

			xiProject.ActivityGroups.Add(lGroup);
			return lGroup;
		}

		private static Event AddEvent(Project xiProject, ActivityGroup xiGroup, eEventType xiType, string xiText, DateTime xiDue)
		{
			Event lEvent = (Event) Interface.Instance.CreateObjectFromType(typeof(Event), Guid.NewGuid(), false);
			lEvent.EventType = xiType;
			lEvent.Comment = xiText;
			lEvent.DueDate = xiDue;
			xiGroup.SubActivityGroups[0].Events.Add(lEvent);
			return lEvent;
		}

		private Project SavedProject()
		{
			Project lProject = NewProject();
			DateTime lStart = new DateTime(2024, 3, 4);

			Contact lContact = lProject.ContactsRoot.CreateItem(Guid.NewGuid());
			lContact.Name = "Ann Other";
			lContact.Company = "Works Ltd";
			lContact.EmailAddress = "ann@example.org";
			lProject.Contacts.Add(lContact);

			ActivityGroup lDesign = AddActivityGroup(lProject, "Design", lStart);
			ActivityGroup lBuild = AddActivityGroup(lProject, "Build", lStart.AddDays(21));
			AddEvent(lProject, lDesign, eEventType.Action, "Draw the plans", lStart.AddDays(3));
			AddEvent(lProject, lBuild, eEventType.Action, "Lay the floor", lStart.AddDays(25));
			AddEvent(lProject, lBuild, eEventType.Milestone, "Roof on", lStart.AddDays(35));

			Issue lIssue = lProject.IssuesRoot.CreateItem(Guid.NewGuid());
			lIssue.Name = "Late delivery of bricks";
			lIssue.DateRaised = lStart.AddDays(1);
			lIssue.ResponsibleContact = lContact;
			lProject.Issues.Add(lIssue);

			lProject.Title = "House";
			Interface.Instance.SaveProjectToFile(mFile);
			return lProject;
		}

		// The program hands in a callback without arguments (its view controllers' reset).
		private void Load()
		{
			Interface.Instance.LoadProjectFromFile(mFile, new Action(delegate { }));
		}

		private static ActivityGroup Group(IProjectRO xiProject, string xiTitle)
		{
			foreach (ActivityGroup lGroup in xiProject.ActivityGroups)
			{
				if (lGroup.Title == xiTitle)
				{
					return lGroup;
				}
			}
			return null;
		}

		[Fact]
		public void ProjectSavedAndLoadedBackHasTheSameContent()
		{
			SavedProject();
			Assert.True(new FileInfo(mFile).Length > 0);
			Interface.Instance.CloseFile();

			Load();
			IProjectRO lLoaded = Interface.Instance.CurrentProject;

			Assert.Equal("House", lLoaded.Title);
			Assert.Equal(mFile, Interface.Instance.CurrentFilePath);
			Assert.Equal(3, lLoaded.ActivityGroups.Count);

			ActivityGroup lDesign = Group(lLoaded, "Design");
			ActivityGroup lBuild = Group(lLoaded, "Build");
			Assert.NotNull(lDesign);
			Assert.NotNull(lBuild);
			Assert.Equal(new DateTime(2024, 3, 4), lDesign.StartDate);
			Assert.Equal(new DateTime(2024, 3, 25), lBuild.StartDate);

			Assert.Equal(1, lDesign.Events.Count);
			Assert.Equal("Draw the plans", lDesign.Events[0].Comment);
			Assert.Equal(eEventType.Action, lDesign.Events[0].EventType);

			Assert.Equal(2, lBuild.Events.Count);
			Assert.Equal(1, lBuild.Milestones.Count);
			Assert.Equal("Roof on", lBuild.Milestones[0].Comment);
			Assert.Equal(new DateTime(2024, 4, 8), lBuild.Milestones[0].DueDate.Date);

			Assert.Equal(2, lLoaded.Contacts.Count);
			IContactRO lContact = lLoaded.Contacts[1];
			Assert.Equal("Ann Other", lContact.Name);
			Assert.Equal("Works Ltd", lContact.Company);

			Assert.Equal(1, lLoaded.Issues.Count);
			Assert.Equal("Late delivery of bricks", lLoaded.Issues[0].Name);
			Assert.Same(lContact, lLoaded.Issues[0].ResponsibleContact);
		}

		[Fact]
		public void SaveOverAFileChangedOnDiskSinceItWasLoadedIsRefused()
		{
			SavedProject();
			Interface.Instance.CloseFile();
			Load();

			// Someone else saves the file in between: its stamp no longer matches.
			XmlDocument lXml = new XmlDocument();
			lXml.Load(mFile);
			XmlNode lStamp = lXml.SelectSingleNode("//LastModifiedTime");
			lStamp.InnerText = (long.Parse(lStamp.InnerText) + 1).ToString();
			lXml.Save(mFile);
			string lTheirs = File.ReadAllText(mFile);

			Assert.Throws<FileHasChangedException>(() => Interface.Instance.SaveProjectToFile(mFile));
			Assert.Equal(lTheirs, File.ReadAllText(mFile));
		}

		[Fact]
		public void SaveOverTheFileAsLoadedIsAccepted()
		{
			SavedProject();
			Interface.Instance.CloseFile();
			Load();

			((Project) Interface.Instance.CurrentProject).Title = "House and garden";
			Interface.Instance.SaveProjectToFile(mFile);
			Interface.Instance.CloseFile();

			Load();
			Assert.Equal("House and garden", Interface.Instance.CurrentProject.Title);
		}
	}
}
