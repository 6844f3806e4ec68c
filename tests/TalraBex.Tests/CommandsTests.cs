using System.Collections;
using System.Reflection;
using TalraBex.Commands;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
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
	}
}
