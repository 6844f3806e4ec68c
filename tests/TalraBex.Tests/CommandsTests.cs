using System.Collections;
using System.Reflection;
using TalraBex.Commands;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using Xunit;

namespace TalraBex.Tests
{
	public class CommandManagerTests
	{
		private static readonly PropertyInfo NAME = typeof(Contact).GetProperty("Name");

		private static Contact FindContact(string xiName)
		{
			foreach (IContactRO contact in Interface.Instance.CurrentProject.Contacts)
			{
				if (contact.Name == xiName)
				{
					return (Contact)contact;
				}
			}
			return null;
		}

		[Fact]
		public void CreateUpdateAndDestroyAreUndoneAndRedone()
		{
			Interface.Instance.CreateNewProject(true, null);
			CommandManager manager = CommandManager.Instance;
			manager.ClearUndoStacks();
			int before = Interface.Instance.CurrentProject.Contacts.Count;

			// Create
			Hashtable properties = new Hashtable();
			properties.Add(NAME, "Alice");
			properties.Add(typeof(Contact).GetProperty(Contact.PROJECT_PROPERTY), Interface.Instance.CurrentProject);
			Assert.True(manager.ExecuteCommand(new CreateCommand(typeof(Contact), properties)));
			Contact alice = FindContact("Alice");
			Assert.NotNull(alice);
			Assert.Equal(before + 1, Interface.Instance.CurrentProject.Contacts.Count);
			Assert.False(ApplicationStateManager.Instance.UndoStackEmpty);

			Assert.True(manager.Undo());
			Assert.Null(FindContact("Alice"));
			Assert.Equal(before, Interface.Instance.CurrentProject.Contacts.Count);
			Assert.False(ApplicationStateManager.Instance.RedoStackEmpty);

			// The redone create makes the contact again under the same id.
			Assert.True(manager.Redo());
			Contact again = FindContact("Alice");
			Assert.Equal(alice.Guid, again.Guid);
			alice = again;

			// Update
			Assert.True(manager.ExecuteCommand(new UpdateCommand(alice, NAME, "Bob", eUndoBehaviour.Normal)));
			Assert.Equal("Bob", alice.Name);
			Assert.True(ApplicationStateManager.Instance.RedoStackEmpty);
			Assert.True(manager.Undo());
			Assert.Equal("Alice", alice.Name);
			Assert.True(manager.Redo());
			Assert.Equal("Bob", alice.Name);

			// Destroy
			Assert.True(manager.ExecuteCommand(new DestroyCommand(alice)));
			Assert.Null(FindContact("Bob"));
			Assert.True(manager.Undo());
			Assert.NotNull(FindContact("Bob"));
			Assert.True(manager.Redo());
			Assert.Null(FindContact("Bob"));

			// Undoing everything returns to the project as it was created.
			while (manager.UndoAvailable())
			{
				Assert.True(manager.Undo());
			}
			Assert.Equal(before, Interface.Instance.CurrentProject.Contacts.Count);
			Assert.True(ApplicationStateManager.Instance.UndoStackEmpty);
		}

		private class UnchangedView : IViewChangeManager
		{
			public void ChangeActiveView(eViewType xiViewType) { }
			public void ChangeActiveMode(object xiViewData, eViewType xiViewType) { }
			public eViewType GetCurrentViewType() { return eViewType.Timeline; }
			public object GetCurrentData() { return null; }
		}

		private static Contact NewContact(string xiName)
		{
			Hashtable properties = new Hashtable();
			properties.Add(NAME, xiName);
			properties.Add(typeof(Contact).GetProperty(Contact.PROJECT_PROPERTY), Interface.Instance.CurrentProject);
			Assert.True(CommandManager.Instance.ExecuteCommand(new CreateCommand(typeof(Contact), properties)));
			return FindContact(xiName);
		}

		[Fact]
		public void AnEditAfterTheSaveMakesTheProjectChanged()
		{
			Interface.Instance.CreateNewProject(true, null);
			CommandManager manager = CommandManager.Instance;
			Contact alice = NewContact("Alice");
			manager.ClearUndoStacks();

			// A view change and an edit, then the save.
			Assert.True(manager.ExecuteCommand(new ViewChangeCommand(eViewType.Timeline, null, new UnchangedView())));
			Assert.True(manager.ExecuteCommand(new UpdateCommand(alice, NAME, "Bob", eUndoBehaviour.Normal)));
			manager.SetLastSaveData();
			Assert.False(manager.ChangesMadeSinceSave());

			Assert.True(manager.ExecuteCommand(new UpdateCommand(alice, NAME, "Carol", eUndoBehaviour.Normal)));
			Assert.True(manager.ChangesMadeSinceSave());
			Assert.True(manager.Undo());
			Assert.False(manager.ChangesMadeSinceSave());
			manager.ClearUndoStacks();
		}

		[Fact]
		public void RevertWithNoMarkerInTheHistoryEnds()
		{
			Interface.Instance.CreateNewProject(true, null);
			CommandManager manager = CommandManager.Instance;
			manager.ClearUndoStacks();
			NewContact("Alice");

			// The revert runs on a thread of its own, so that a revert that never ends fails the test.
			System.Threading.Thread revert = new System.Threading.Thread(delegate()
			{
				manager.ExecuteCommand(new ProjectStatusReportRevertCommand(eUndoBehaviour.NotApplicable));
			});
			revert.IsBackground = true;
			revert.Start();
			Assert.True(revert.Join(10000));
			Assert.Null(FindContact("Alice"));
			Assert.False(manager.UndoAvailable());
		}
	}
	/// <summary>
	/// Merging activity groups (the Merge dialogue's OK): the master takes the new name and the
	/// merged groups go, in one undo step.
	/// </summary>
	[Collection("DataModel")]
	public class MergeActivityGroupTests : System.IDisposable
	{
		public void Dispose()
		{
			CommandManager.Instance.ClearUndoStacks();
			Interface.Instance.CloseFile();
		}

		private static ActivityGroup AddGroup(Project xiProject, string xiTitle)
		{
			ActivityGroup lGroup = (ActivityGroup) Interface.Instance.CreateObjectFromType(typeof(ActivityGroup), System.Guid.NewGuid(), false);
			lGroup.SubActivityGroups.Add(Interface.Instance.CreateObjectFromType(typeof(SubActivityGroup), System.Guid.NewGuid(), false));
			lGroup.Title = xiTitle;
			xiProject.ActivityGroups.Add(lGroup);
			return lGroup;
		}

		[Fact]
		public void TheMasterTakesTheNewNameAndTheOthersGoInOneUndoStep()
		{
			Project lProject = Interface.Instance.CreateNewProject(true, null);
			CommandManager.Instance.ClearUndoStacks();
			ActivityGroup lMaster = AddGroup(lProject, "Design");
			ActivityGroup lOther = AddGroup(lProject, "Drawings");
			TalraBex.DataModel.Collections.ActivityGroupCollection lToMerge = new TalraBex.DataModel.Collections.ActivityGroupCollection();
			lToMerge.Add(lOther);

			TalraBex.Commands.Helpers.MergeActivityGroupHelper.Instance.MergeActivityGroups("Design and drawings", lMaster, lToMerge);

			Assert.Equal("Design and drawings", lMaster.Title);
			Assert.DoesNotContain(lOther, System.Linq.Enumerable.Cast<ActivityGroup>(lProject.ActivityGroups));
			Assert.True(CommandManager.Instance.Undo());
			Assert.Equal("Design", lMaster.Title);
			Assert.Contains(lOther, System.Linq.Enumerable.Cast<ActivityGroup>(lProject.ActivityGroups));
		}
	}

	/// <summary>
	/// What the program stores and reads back: the objects and view control states of a project
	/// file (.pxp), and a recorded script (.pxs).
	/// </summary>
	[Collection("DataModel")]
	public class StoredStateTests : System.IDisposable
	{
		public void Dispose()
		{
			ScriptCommand.ScriptingEnabled = false;
			CommandManager.Instance.ClearUndoStacks();
			Interface.Instance.CloseFile();
		}

		private static GridControlState ContactGridReadBack(object xiFilterValue)
		{
			ContactListViewState lSaved = new ContactListViewState(System.Guid.NewGuid(), eViewType.ContactList, "Contacts");
			lSaved.InitialiseEmptyControlStates();
			GridControlState.GridBaseFilterCondition lCondition = new GridControlState.GridBaseFilterCondition();
			lCondition.ComparisonValue = xiFilterValue;
			GridControlState.GridBaseFilter lFilter = new GridControlState.GridBaseFilter();
			lFilter.FilterConditions = new GridControlState.GridBaseFilterCondition[] { lCondition };
			((GridControlState)lSaved.GetControlState(eControlType.ContactList)).ColumnFilters = new GridControlState.GridBaseFilter[] { lFilter };

			ContactListViewState lRead = new ContactListViewState(System.Guid.NewGuid(), eViewType.ContactList, "Contacts");
			lRead.ControlStateSerialisable = lSaved.ControlStateSerialisable;
			return (GridControlState)lRead.GetControlState(eControlType.ContactList);
		}

		[Fact]
		public void ControlStatesReadBackHoldOnlyTheTypesTheProgramWrites()
		{
			Interface.Instance.CreateNewProject(true, null);
			Assert.Equal("Smith", ContactGridReadBack("Smith").ColumnFilters[0].FilterConditions[0].ComparisonValue);

			// A value of a type the program never stores is not read: the view gets its defaults.
			Assert.Null(ContactGridReadBack(new System.Version(1, 0)).ColumnFilters);
		}

		[Fact]
		public void ARecordedScriptReadsBackAndOneHoldingOtherTypesIsRefused()
		{
			string lScript = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".pxs");
			((ArrayList)typeof(ScriptCommand).GetField("mCommandList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
			ScriptCommand.ScriptingEnabled = true;
			Interface.Instance.CreateNewProject(true, null);
			Contact lContact = (Contact)Interface.Instance.CreateObjectFromType(typeof(Contact), System.Guid.NewGuid());
			CommandManager.Instance.ExecuteCommand(new UpdateCommand(lContact, typeof(Contact).GetProperty("Name"), "Fiona Reid", eUndoBehaviour.Normal));
			ScriptCommand.FlushList(lScript);

			ArrayList lRead = ScriptCommand.ReadList(lScript);
			Assert.Equal(new eScriptCommand[] { eScriptCommand.CreateNewProject, eScriptCommand.CreateObjectFromType, eScriptCommand.ExecuteCommand },
				System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<ScriptCommand>(lRead), c => c.Command)));
			Assert.Equal(typeof(Contact), ((TalraBex.Common.Pair)((ScriptCommand)lRead[1]).Data).First);
			// The recorded command plays back; one whose bytes hold another type is refused as it is read.
			CommandManager.Instance.Undo();
			new TalraBex.GUI.ScriptInterpreter(new ArrayList { lRead[2] }).Go(null, 0);
			Assert.Equal("Fiona Reid", lContact.Name);
			System.IO.MemoryStream lForeign = new System.IO.MemoryStream();
			new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(lForeign, new System.Version(1, 0));
			Assert.Throws<System.Runtime.Serialization.SerializationException>(() =>
				new TalraBex.GUI.ScriptInterpreter(new ArrayList { new ScriptCommand(eScriptCommand.ExecuteCommand, lForeign.ToArray()) }).Go(null, 0));

			ScriptCommand.AddCommandToList(new ScriptCommand(eScriptCommand.ScriptFailure, new System.Version(1, 0)));
			ScriptCommand.FlushList(lScript);
			Assert.Throws<System.Runtime.Serialization.SerializationException>(() => ScriptCommand.ReadList(lScript));
			System.IO.File.Delete(lScript);
		}

		[Fact]
		public void AnObjectReadFromAProjectFileIsLookedUpUnderItsSavedGuidOnly()
		{
			Interface.Instance.CreateNewProject(true, null);
			System.Xml.Serialization.XmlSerializer lSerializer = new System.Xml.Serialization.XmlSerializer(typeof(Contact));
			System.IO.StringWriter lFile = new System.IO.StringWriter();
			lSerializer.Serialize(lFile, Interface.Instance.CreateObjectFromType(typeof(Contact), System.Guid.NewGuid(), false));

			// As a project file is read: the lookup is emptied, then each object is made and given
			// its saved Guid.
			DataObjectBase.ClearGuids();
			lSerializer.Deserialize(new System.IO.StringReader(lFile.ToString()));
			string[] lKeys = DataObjectBase.GuidsToString().Split(new char[] { ':' }, System.StringSplitOptions.RemoveEmptyEntries);
			Assert.Single(lKeys);
			Assert.Equal(new System.Guid(lKeys[0]), DataObjectBase.DataObjectFromGuid(new System.Guid(lKeys[0])).Guid);
		}

		private static ActivityGroup GroupReadBack(ActivityGroup xiSaved)
		{
			System.Xml.Serialization.XmlSerializer lSerializer = new System.Xml.Serialization.XmlSerializer(typeof(ActivityGroup));
			System.IO.StringWriter lFile = new System.IO.StringWriter();
			lSerializer.Serialize(lFile, xiSaved);
			// As a project file is read: the dates are set with the loading flag up.
			DataObjectBase.ClearGuids();
			Interface.Instance.LoadingProjectFlag = true;
			try
			{
				return (ActivityGroup)lSerializer.Deserialize(new System.IO.StringReader(lFile.ToString()));
			}
			finally
			{
				Interface.Instance.LoadingProjectFlag = false;
			}
		}

		[Fact]
		public void AGroupWithNoEndDateReadsBackWithNoEndDateAndNoDuration()
		{
			Interface.Instance.CreateNewProject(true, null);
			ActivityGroup lGroup = (ActivityGroup)Interface.Instance.CreateObjectFromType(typeof(ActivityGroup), System.Guid.NewGuid(), false);
			lGroup.StartDateString = "20240105";
			lGroup.EndDate = TalraBex.Common.DateFormat.GlobalMinDate;

			ActivityGroup lRead = GroupReadBack(lGroup);
			Assert.Equal(TalraBex.Common.DateFormat.GlobalMinDate, lRead.EndDate);
			Assert.Equal(0, lRead.Duration);
		}

		[Fact]
		public void AGroupWithNoBaselineEndDateReadsBackWithNoBaselineEndDate()
		{
			Interface.Instance.CreateNewProject(true, null);
			ActivityGroup lGroup = (ActivityGroup)Interface.Instance.CreateObjectFromType(typeof(ActivityGroup), System.Guid.NewGuid(), false);
			lGroup.BaselineEndDate = TalraBex.Common.DateFormat.GlobalMinDate;

			Assert.Equal(TalraBex.Common.DateFormat.GlobalMinDate, GroupReadBack(lGroup).BaselineEndDate);
		}

		[Fact]
		public void AReportMilestoneReadTwiceFromAProjectFileTakesItsSavedIdBothTimes()
		{
			Interface.Instance.CreateNewProject(true, null);
			System.Xml.Serialization.XmlSerializer lSerializer = new System.Xml.Serialization.XmlSerializer(typeof(ReportMilestone));
			System.IO.StringWriter lFile = new System.IO.StringWriter();
			ReportMilestone lSaved = new ReportMilestone(System.Guid.NewGuid());
			lSerializer.Serialize(lFile, lSaved);

			// Report milestones, unlike other objects, may share a Guid and an id: the same one is read twice.
			DataObjectBase.ClearGuids();
			ReportMilestone lFirst = (ReportMilestone)lSerializer.Deserialize(new System.IO.StringReader(lFile.ToString()));
			ReportMilestone lSecond = (ReportMilestone)lSerializer.Deserialize(new System.IO.StringReader(lFile.ToString()));
			Assert.Equal(lSaved.Id, lFirst.Id);
			Assert.Equal(lSaved.Id, lSecond.Id);
		}
	}
}
