using System;
using System.Collections;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSpellChecker;
using TalraBex.Commands;
using TalraBex.Common;
using TalraBex.Controller;
using TalraBex.ControlLib.Grid;
using TalraBex.ControlLib.SpellChecker;
using TalraBex.Pagination;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.PageControlLib;
using TalraBex.ViewController;
using Xunit;

namespace TalraBex.Tests
{
	/// <summary>
	/// The column helpers that lay out each grid: the columns they make, the properties behind
	/// each column and how a cell's value is read from a row's object.
	/// </summary>
	[Collection("DataModel")]
	public class GridColumnHelperTests
	{
		public static TheoryData<Type> Helpers()
		{
			return new TheoryData<Type>
			{
				typeof(ActionListColumnHelper),
				typeof(ActivityGroupDetailColumnHelper),
				typeof(ActivityGroupSummaryColumnHelper),
				typeof(ContactListColumnHelper),
				typeof(IssueLogColumnHelper),
				typeof(ProjectStatusReportAGColumnHelper),
				typeof(ProjectStatusReportMilestoneColumnHelper),
			};
		}

		[Theory]
		[MemberData(nameof(Helpers))]
		public void EveryColumnOfTheTemplateBindsToItsDataColumnAndReadsExistingProperties(Type xiHelperType)
		{
			// The activity group detail helper only needs its group and state when it adds rows.
			GridBaseColumnHelper lHelper = xiHelperType == typeof(ActivityGroupDetailColumnHelper)
				? new ActivityGroupDetailColumnHelper(null, null)
				: (GridBaseColumnHelper) Activator.CreateInstance(xiHelperType);
			TalraBexUltraGrid lGrid;
			UltraDataSource lSource;
			lHelper.Template(out lGrid, out lSource, false);
			using (lGrid)
			{
				Assert.True(lSource.Band.Columns.Count > 0);
				foreach (UltraGridColumn lColumn in lGrid.DisplayLayout.Bands[0].Columns)
				{
					Assert.True(lSource.Band.Columns.Exists(lColumn.Key), lColumn.Key + " has no data column");
				}

				for (int i = 0; i < lSource.Band.Columns.Count; i++)
				{
					string lKey = lSource.Band.Columns[i].Key;
					PropertyInfo[] lChain = lHelper.ColumnPropertyInfoArray(lHelper.ColumnEnumFromString(lKey), GridBaseColumnHelper.eCell.CellValue);
					if (lChain != null)
					{
						foreach (PropertyInfo lProperty in lChain)
						{
							Assert.True(lProperty != null, lKey + " names a property its row type lacks");
						}
					}
				}
			}
		}

		[Fact]
		public void CellValueFollowsTheColumnsPropertiesFromTheRowObject()
		{
			ContactListColumnHelper lHelper = new ContactListColumnHelper();
			Contact lContact = new Contact();
			lContact.Name = "Ann Other";
			lContact.Company = "Works Ltd";

			Assert.Equal("Ann Other", lHelper.CellValue(GridControlState.eColumnName.ContactName, lContact, GridBaseColumnHelper.eCell.CellValue));
			Assert.Equal("Works Ltd", lHelper.CellValue(GridControlState.eColumnName.Company, lContact, GridBaseColumnHelper.eCell.CellValue));
			// An object that is not of the row type is handed back as it is.
			Assert.Equal("text", lHelper.CellValue(GridControlState.eColumnName.Company, "text", GridBaseColumnHelper.eCell.CellValue));
			// A column read straight from the row has no parent chain, so its parent is the row itself.
			Assert.Same(lContact, lHelper.CellValue(GridControlState.eColumnName.Company, lContact, GridBaseColumnHelper.eCell.CellParent));
		}

		[Fact]
		public void AnUnknownColumnNameMapsToTheNullColumn()
		{
			ContactListColumnHelper lHelper = new ContactListColumnHelper();
			Assert.Equal(GridControlState.eColumnName.Null, lHelper.ColumnEnumFromString("NoSuchColumn"));
			Assert.Equal(GridControlState.eColumnName.Company, lHelper.ColumnEnumFromString(GridControlState.eColumnName.Company.ToString()));
		}
	}

	/// <summary>
	/// Which vertically adjacent cells the action list over time and the issue log draw as one.
	/// </summary>
	public class GridMergeEvaluatorTests
	{
		private static UltraGrid GridOf(UltraDataSource xiSource)
		{
			UltraGrid lGrid = new UltraGrid();
			lGrid.DataSource = xiSource;
			return lGrid;
		}

		[Fact]
		public void ActionListOverTimeMergesEqualNeighboursOnly()
		{
			UltraDataSource lSource = new UltraDataSource();
			lSource.Band.Columns.Add("Group", typeof(string));
			lSource.Rows.Add(new object[] { "Design" });
			lSource.Rows.Add(new object[] { "Design" });
			lSource.Rows.Add(new object[] { "Build" });
			lSource.Rows.Add(new object[] { null });
			lSource.Rows.Add(new object[] { null });
			using (UltraGrid lGrid = GridOf(lSource))
			{
				ActionListOverTimeMergeEvaluator lEvaluator = new ActionListOverTimeMergeEvaluator();
				UltraGridColumn lColumn = lGrid.DisplayLayout.Bands[0].Columns["Group"];

				Assert.True(lEvaluator.ShouldCellsBeMerged(lGrid.Rows[0], lGrid.Rows[1], lColumn));
				Assert.False(lEvaluator.ShouldCellsBeMerged(lGrid.Rows[1], lGrid.Rows[2], lColumn));
				Assert.True(lEvaluator.ShouldCellsBeMerged(lGrid.Rows[3], lGrid.Rows[4], lColumn));
			}
		}

		[Fact]
		public void IssueLogMergesEqualCellsOfTheSameIssueOnly()
		{
			IssueLogColumnHelper lHelper = new IssueLogColumnHelper();
			TalraBexUltraGrid lGrid;
			UltraDataSource lSource;
			lHelper.Template(out lGrid, out lSource, false);
			using (lGrid)
			{
				string lIssueKey = GridControlState.eColumnName.IssueLog_Issue_Id.ToString();
				string lImpactKey = GridControlState.eColumnName.IssueLog_RiskImpact.ToString();
				AddIssueRow(lSource, lIssueKey, lImpactKey, 1, 300);
				AddIssueRow(lSource, lIssueKey, lImpactKey, 1, 300);
				AddIssueRow(lSource, lIssueKey, lImpactKey, 2, 300);
				AddIssueRow(lSource, lIssueKey, lImpactKey, 2, 100);
				AddIssueRow(lSource, lIssueKey, lImpactKey, DBNull.Value, 100);

				IssueLogMergeEvaluator lEvaluator = new IssueLogMergeEvaluator();
				UltraGridColumn lImpact = lGrid.DisplayLayout.Bands[0].Columns[lImpactKey];

				// Equal values are boxed separately, so they are compared as values.
				Assert.True(lEvaluator.ShouldCellsBeMerged(lGrid.Rows[0], lGrid.Rows[1], lImpact));
				// The same value under another issue, or another value under the same issue, stays apart.
				Assert.False(lEvaluator.ShouldCellsBeMerged(lGrid.Rows[1], lGrid.Rows[2], lImpact));
				Assert.False(lEvaluator.ShouldCellsBeMerged(lGrid.Rows[2], lGrid.Rows[3], lImpact));
				// A row with no issue id never merges.
				Assert.False(lEvaluator.ShouldCellsBeMerged(lGrid.Rows[3], lGrid.Rows[4], lImpact));
			}
		}

		private static void AddIssueRow(UltraDataSource xiSource, string xiIssueKey, string xiImpactKey, object xiIssueId, object xiImpact)
		{
			object[] lValues = new object[xiSource.Band.Columns.Count];
			lValues[xiSource.Band.Columns.IndexOf(xiIssueKey)] = xiIssueId;
			lValues[xiSource.Band.Columns.IndexOf(xiImpactKey)] = xiImpact;
			xiSource.Rows.Add(lValues);
		}
	}

	/// <summary>
	/// The CSV export of a grid (GridBase.OutputCSV), which writes the shown columns in their
	/// on-screen order.
	/// </summary>
	[Collection("DataModel")]
	public class GridCsvExportTests : IDisposable
	{
		public void Dispose()
		{
			Interface.Instance.CloseFile();
		}

		/// <summary>
		/// A contact list grid filled the way BindData fills it, short of binding the grid anew:
		/// that raises InitializeLayout, where the grid registers with the spell checker, whose
		/// component licence check refuses.
		/// </summary>
		internal class ContactGrid : ContactListGrid
		{
			public ContactGrid(params Contact[] xiContacts)
				: base(null, false)
			{
				FilterableCollection lRows = new FilterableCollection();
				foreach (Contact lContact in xiContacts)
				{
					lRows.Add(new GridControlItemAssignment(lContact, eViewType.ContactList, null, 0, false, null, null, null, null, null, 20, 20, 1f));
				}
				bool lRestore, lSaved;
				Hashtable lHeights = new Hashtable();
				ColumnHelper.PopulateDataSource(mDataSource, lRows, out lRestore, out lSaved, ref lHeights);
				mGrid.Rows.Refresh(RefreshRow.RefreshDisplay);

				// Never disposed, not even by the finaliser: Dispose unregisters the grid from the
				// spell checker, which the licence check refuses.
				GC.SuppressFinalize(this);
			}

			/// <summary>A left button press on the grid at a point of its client area.</summary>
			public void PressMouseAt(int xiX, int xiY)
			{
				typeof(System.Windows.Forms.Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(mGrid, new object[] { new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, xiX, xiY, 0) });
			}
		}

		internal static Contact NewContact(Project xiProject, string xiName, string xiCompany)
		{
			Contact lContact = xiProject.ContactsRoot.CreateItem(Guid.NewGuid());
			lContact.Name = xiName;
			lContact.Company = xiCompany;
			lContact.Role = "Lead";
			lContact.Department = "Planning";
			lContact.JobTitle = "Engineer";
			lContact.OfficePhone = "0100";
			lContact.MobilePhone = "0700";
			lContact.HomePhone = "0200";
			lContact.EmailAddress = "someone@example.org";
			lContact.OfficeFax = "0300";
			lContact.PostalAddress = "1 High Street";
			lContact.Comment = "";
			xiProject.Contacts.Add(lContact);
			return lContact;
		}

		private static string Csv(ContactGrid xiGrid, string xiAlreadyWritten)
		{
			using (MemoryStream lStream = new MemoryStream())
			{
				StreamWriter lWriter = new StreamWriter(lStream);
				lWriter.Write(xiAlreadyWritten);
				lWriter.Flush();
				xiGrid.OutputCSV(lWriter);
				lWriter.Flush();
				return Encoding.UTF8.GetString(lStream.ToArray()).TrimStart('\uFEFF');
			}
		}

		[Fact]
		public void ExportWritesAHeaderAndOneQuotedLinePerRowWithQuotesDoubled()
		{
			Project lProject = Interface.Instance.CreateNewProject(true, null);
			Contact lAnn = NewContact(lProject, "Ann \"AO\" Other", "Works Ltd");
			Contact lBob = NewContact(lProject, "Bob Smith", "Parts & Co");

			ContactGrid lGrid = new ContactGrid(lAnn, lBob);
			string[] lLines = Csv(lGrid, "").Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

			Assert.Equal(3, lLines.Length);
			Assert.StartsWith("\"", lLines[0]);
			Assert.Contains("\"Ann \"\"AO\"\" Other\"", lLines[1]);
			Assert.Contains("\"Works Ltd\"", lLines[1]);
			Assert.Contains("\"Bob Smith\"", lLines[2]);
			// Every line has one field per shown column.
			int lFields = lLines[0].Split(new string[] { "\",\"" }, StringSplitOptions.None).Length;
			Assert.Equal(lFields, lLines[2].Split(new string[] { "\",\"" }, StringSplitOptions.None).Length);
		}

		[Fact]
		public void ExportOntoAFileThatHasContentAddsRowsWithoutAnotherHeader()
		{
			Project lProject = Interface.Instance.CreateNewProject(true, null);
			Contact lAnn = NewContact(lProject, "Ann Other", "Works Ltd");

			ContactGrid lGrid = new ContactGrid(lAnn);
			string lFirst = Csv(lGrid, "");
			string lSecond = Csv(lGrid, lFirst);

			string[] lLines = lSecond.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
			Assert.Equal(3, lLines.Length);
			Assert.Equal(lLines[1], lLines[2]);
		}

		[Fact]
		public void AContactWithAnEmptyFieldIsExportedWithAnEmptyQuotedField()
		{
			Project lProject = Interface.Instance.CreateNewProject(true, null);
			Contact lAnn = NewContact(lProject, "Ann Other", "Works Ltd");
			lAnn.Role = null;

			string[] lLines = Csv(new ContactGrid(lAnn), "").Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

			Assert.Equal(2, lLines.Length);
			Assert.Contains("\"\"", lLines[1]);
			Assert.Contains("\"Ann Other\"", lLines[1]);
		}
	}

	/// <summary>
	/// The grid views of a new project as their view controllers paginate them and bind their first
	/// page, as the data screen does when the page shows. The pages' grids register with the spell
	/// checker, whose component licence check refuses; the tests begin behind it, with a checker
	/// made without its constructor in the spell check manager.
	/// </summary>
	[Collection("DataModel")]
	public class GridPageTests : IDisposable
	{
		private static readonly FieldInfo sManager = typeof(SpellCheckManager).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static);
		private readonly Project mProject;
		private readonly ArrayList mControllers = new ArrayList();

		public GridPageTests()
		{
			// The checker's tables of controls, which its constructor makes after the licence check.
			object lChecker = FormatterServices.GetUninitializedObject(typeof(UltraSpellChecker));
			foreach (FieldInfo lField in typeof(UltraSpellChecker).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(xiField => xiField.FieldType == typeof(Hashtable)))
			{
				lField.SetValue(lChecker, new Hashtable());
			}
			SpellCheckManager lManager = new SpellCheckManager();
			typeof(SpellCheckManager).GetField("mSpellChecker", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(lManager, lChecker);
			sManager.SetValue(null, lManager);
			mProject = Interface.Instance.CreateNewProject(true, null);
			NoBackgroundPaginationAttribute.StopBackgroundPagination();
		}

		public void Dispose()
		{
			// The views' page headers stay cached and unregister from the spell checker when they
			// are tidied or finalised, so they are tidied while this checker is in place.
			foreach (ViewControllerBase lController in mControllers)
			{
				foreach (PageControlBase lPage in lController.Pages)
				{
					GC.SuppressFinalize(typeof(PageControlBase).GetProperty("usrHeader", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lPage));
				}
				lController.ClearHeaderCache();
			}
			Interface.Instance.CloseFile();
			sManager.SetValue(null, null);
		}

		private GridBase FirstPageGrid(eViewType xiView, string xiField)
		{
			ViewControllerBase lController = ViewControllerFactory.Instance.CreateController(xiView);
			mControllers.Add(lController);
			lController.Repaginate(true);
			PageControlBase lPage = lController.PageAt(0, false);
			lPage.BindStoredControlItemAssignments();
			return (GridBase) lPage.GetType().GetField(xiField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lPage);
		}

		private static UltraGrid GridOf(GridBase xiGrid)
		{
			return (UltraGrid) typeof(GridBase).GetField("mGrid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(xiGrid);
		}

		[Fact]
		public void TheActionListPaginatesTwoActionsOntoItsFirstPageAndTheOverTimeGridBuilds()
		{
			// Actions without dates, in the new project's own activity group (dates go through hidden strings).
			IActivityGroupRO lGroup = mProject.ActivityGroups.Cast<IActivityGroupRO>().Single(xiGroup => xiGroup.Type == eActivityGroupType.ProjectProcess);
			for (int i = 0; i < 2; i++)
			{
				Event lAction = (Event) Interface.Instance.CreateObjectFromType(typeof(Event), Guid.NewGuid(), false);
				lAction.EventType = eEventType.Action;
				lAction.Comment = "Action " + i;
				lAction.ResponsibleContact = mProject.Contacts[0];
				((SubActivityGroup) lGroup.SubActivityGroups[0]).Events.Add(lAction);
			}

			Assert.Equal(2, GridOf(FirstPageGrid(eViewType.ActionList, "usrActionList")).Rows.Count);

			// As ActionListOverTimeViewController.RetrieveData and its helper paginate the view.
			ControlState lState = mProject.ViewState(eViewType.ActionListOverTime).GetControlState(eControlType.ActionListOverTime);
			ActionListOverTimeHelper lHelper = new ActionListOverTimeHelper(lState, eViewType.ActionListOverTime);
			lHelper.AddViewData(mProject.Events.Filter(lState.Filter));
			Assert.NotNull(lHelper.Paginate());
		}

		[Fact]
		public void TheIssueLogPaginatesAnIssuesActionOntoItsFirstPage()
		{
			Issue lIssue = mProject.IssuesRoot.CreateItem(Guid.NewGuid());
			lIssue.Name = "Late bricks";
			mProject.Issues.Add(lIssue);
			ActionPoint lAction = mProject.ActionPointsRoot.CreateItem(Guid.NewGuid());
			lAction.ActionDescription = "Order from another yard";
			lIssue.ActionPoints.Add(lAction);

			Assert.Equal(1, GridOf(FirstPageGrid(eViewType.IssueLog, "usrIssueLog")).Rows.Count);
		}

		[Fact]
		public void OnlySpacesTypedIntoAnActionsActivityGroupCellLeaveItsGroupAsItWas()
		{
			IActivityGroupRO lGroup = mProject.ActivityGroups.Cast<IActivityGroupRO>().Single(xiGroup => xiGroup.Type == eActivityGroupType.ProjectProcess);
			SubActivityGroup lSubGroup = (SubActivityGroup) lGroup.SubActivityGroups[0];
			Event lAction = (Event) Interface.Instance.CreateObjectFromType(typeof(Event), Guid.NewGuid(), false);
			lAction.EventType = eEventType.Action;
			lAction.Comment = "Action";
			lAction.ResponsibleContact = mProject.Contacts[0];
			lSubGroup.Events.Add(lAction);
			UltraGrid lGrid = GridOf(FirstPageGrid(eViewType.ActionList, "usrActionList"));
			UltraGridCell lCell = lGrid.Rows[0].Cells[GridControlState.eColumnName.SubActivity.ToString()];
			TalraBex.ControlLib.Grid.Editors.ActivityGroup.ActivityGroupEditor lEditor = (TalraBex.ControlLib.Grid.Editors.ActivityGroup.ActivityGroupEditor) lCell.EditorResolved;
			lGrid.ActiveCell = lCell;
			Assert.True(lGrid.PerformAction(UltraGridAction.EnterEditMode));

			// Typed text that names no group leaves no item of the list selected.
			System.Windows.Forms.ComboBox lCombo = (System.Windows.Forms.ComboBox) typeof(TalraBex.ControlLib.Grid.Editors.ActivityGroup.ActivityGroupEditor).GetProperty("ActivityGroupComboEditor", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lEditor);
			lCombo.SelectedIndex = -1;
			lCombo.Text = "   ";
			lGrid.PerformAction(UltraGridAction.ExitEditMode);

			Assert.False(lGrid.IsInEditMode);
			Assert.Same(lSubGroup, lAction.SubActivityGroup);
			SubActivityGroup lShown = lCell.Value as SubActivityGroup;
			Assert.NotNull(lShown);
			Assert.Equal(lSubGroup.Guid, lShown.Guid);
		}

		[Fact]
		public void AnImportRequestThatAPageHandlesIsPassedOnAsAnImportAndNotAsAnApply()
		{
			ContactListPageControl lPage = new ContactListPageControl(mProject.ViewState(eViewType.ContactList));
			GC.SuppressFinalize(typeof(PageControlBase).GetProperty("usrHeader", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lPage));
			TalraBex.ControlLib.Events.UDSOImportRequestArgs lRequest = new TalraBex.ControlLib.Events.UDSOImportRequestArgs(eViewType.ActionList, eViewType.Date, null);
			object lImported = null;
			bool lApplied = false;
			lPage.OnRequestUDSOImport += delegate(object xiSender, TalraBex.ControlLib.Events.UDSOImportRequestArgs xiArgs) { lImported = xiArgs; };
			lPage.OnRequestUDSOApply += delegate { lApplied = true; };

			lPage.ImportUDSORequestedHandler(null, lRequest);

			Assert.Same(lRequest, lImported);
			Assert.False(lApplied);
		}

		[Fact]
		public void AContactListPageForTwoContactsShowsTwoRowsAndExportsAHeaderAndTwoLines()
		{
			// The new project's own contact and one more.
			GridCsvExportTests.NewContact(mProject, "Ann Other", "Works Ltd");

			GridBase lGrid = FirstPageGrid(eViewType.ContactList, "usrContactList");

			Assert.Equal(2, GridOf(lGrid).Rows.Count);
			using (MemoryStream lStream = new MemoryStream())
			{
				StreamWriter lWriter = new StreamWriter(lStream);
				lGrid.OutputCSV(lWriter);
				lWriter.Flush();
				string[] lLines = Encoding.UTF8.GetString(lStream.ToArray()).TrimStart('\uFEFF').Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
				Assert.Equal(3, lLines.Length);
				Assert.StartsWith("\"Name\",", lLines[0]);
				Assert.Contains(lLines, xiLine => xiLine.StartsWith("\"Ann Other\","));
			}
		}
	}

	/// <summary>
	/// Adding an item by clicking on a grid: the Insert menu or the palette puts the application in
	/// add mode for a type, and the next click on a grid that takes that type places a new item
	/// there through the view controller.
	/// </summary>
	[Collection("DataModel")]
	public class GridAddModeTests : IDisposable
	{
		public void Dispose()
		{
			ApplicationStateManager.Instance.ChangeToNormalMode();
			CommandManager.Instance.ClearUndoStacks();
			Interface.Instance.CloseFile();
		}

		[Fact]
		public void AClickOnTheContactListInAddModeAddsANewContactThroughItsViewController()
		{
			Project lProject = Interface.Instance.CreateNewProject(true, null);
			CommandManager.Instance.ClearUndoStacks();
			Contact lAnn = GridCsvExportTests.NewContact(lProject, "Ann Other", "Works Ltd");
			GridCsvExportTests.ContactGrid lGrid = new GridCsvExportTests.ContactGrid(lAnn);
			ViewControllerBase lController = ViewControllerFactory.Instance.CreateController(eViewType.ContactList);
			lGrid.OnControlComplexEvent += lController.ComplexEventHandler;

			ApplicationStateManager.Instance.ChangeToAddMode(eDataModelItemType.Contact);
			Contact lNew = Assert.IsType<Contact>(ApplicationStateManager.Instance.CurrentAddObject);
			Assert.DoesNotContain(lNew, lProject.Contacts.Cast<Contact>());

			lGrid.PressMouseAt(5, 5);

			Assert.Equal(eApplicationMode.Normal, ApplicationStateManager.Instance.CurrentMode);
			Assert.Contains(lNew, lProject.Contacts.Cast<Contact>());
		}
	}

	/// <summary>
	/// A grid asked to put the edit back on a stored cell (after a repaint or rebind) takes the next
	/// editable cell to its right on screen when the stored one cannot be edited.
	/// </summary>
	[Collection("DataModel")]
	public class GridStoredCellTests : IDisposable
	{
		private class StoredCellGrid : GridCsvExportTests.ContactGrid
		{
			public StoredCellGrid(params Contact[] xiContacts)
				: base(xiContacts)
			{
			}

			public UltraGrid Grid { get { return mGrid; } }

			public void ActivateStoredCell(int xiRowId, GridControlState.eColumnName xiColumn)
			{
				ActivateCell = true;
				ActiveRowId = xiRowId;
				ActiveColumn = xiColumn;
				GridBase_StoredCellActivateRequired(this, EventArgs.Empty);
			}
		}

		public void Dispose()
		{
			Interface.Instance.CloseFile();
		}

		[Fact]
		public void AStoredCellThatCannotBeEditedGivesWayToTheNextEditableCellOnScreenAfterAColumnMove()
		{
			Project lProject = Interface.Instance.CreateNewProject(true, null);
			Contact lAnn = GridCsvExportTests.NewContact(lProject, "Ann Other", "Works Ltd");
			StoredCellGrid lGrid = new StoredCellGrid(lAnn);
			ColumnsCollection lColumns = lGrid.Grid.DisplayLayout.Bands[0].Columns;
			// Only the second column takes edits, and the user has moved the third in front of it.
			foreach (UltraGridColumn lColumn in lColumns)
			{
				lColumn.CellActivation = Activation.NoEdit;
			}
			lColumns[1].CellActivation = Activation.AllowEdit;
			lColumns[2].Header.VisiblePosition = 1;
			GridControlState.eColumnName lStored = (GridControlState.eColumnName) Enum.Parse(typeof(GridControlState.eColumnName), lColumns[2].Key);
			// The stored cell was on screen, so the row has it.
			Assert.False(lGrid.Grid.Rows[0].Cells[lColumns[2]].CanEnterEditMode);

			// Run apart, so that a walk that never ends fails the test instead of stopping the run.
			Exception lError = null;
			System.Threading.Thread lWalk = new System.Threading.Thread(() =>
			{
				try { lGrid.ActivateStoredCell(lAnn.Id, lStored); }
				catch (Exception e) { lError = e; }
			});
			lWalk.IsBackground = true;
			lWalk.Start();

			Assert.True(lWalk.Join(10000), "the walk to an editable cell did not end");
			Assert.Null(lError);
			Assert.Same(lGrid.Grid.Rows[0].Cells[1], lGrid.Grid.ActiveCell);
		}
	}

	/// <summary>
	/// A row copied in the activity group detail grid starts as a new item of its own.
	/// </summary>
	[Collection("DataModel")]
	public class ActivityGroupDetailCopyTests : IDisposable
	{
		public void Dispose()
		{
			Interface.Instance.CloseFile();
		}

		[Theory]
		[InlineData(eEventType.Action)]
		[InlineData(eEventType.Deadline)]
		public void ACopiedActionOrDeadlineStartsOpen(eEventType xiType)
		{
			Project lProject = Interface.Instance.CreateNewProject(true, null);
			IActivityGroupRO lGroup = lProject.ActivityGroups.Cast<IActivityGroupRO>().Single(xiGroup => xiGroup.Type == eActivityGroupType.ProjectProcess);
			Event lSource = (Event) Interface.Instance.CreateObjectFromType(typeof(Event), Guid.NewGuid(), false);
			lSource.EventType = xiType;
			lSource.ResponsibleContact = lProject.Contacts[0];
			((SubActivityGroup) lGroup.SubActivityGroups[0]).Events.Add(lSource);

			IDictionary lArgs = new ActivityGroupDetailColumnHelper(lGroup, null).CreateCloneCommandProperties(lSource, false, false);

			Assert.Equal(eStatus.Open, lArgs[typeof(Event).GetProperty("Status")]);
		}
	}

	/// <summary>
	/// Editing through a contact list grid joined to its view controller as its page joins it: a
	/// delete, a hide, a column sort and clearing the filters each reach the project or the view's
	/// state as one undoable step.
	/// </summary>
	[Collection("DataModel")]
	public class GridEditTests : IDisposable
	{
		private readonly Project mProject;
		private readonly Contact mAnn;
		private readonly Contact mBob;
		private readonly ViewControllerBase mController;
		private readonly EditGrid mGrid;

		private class EditGrid : GridCsvExportTests.ContactGrid
		{
			public EditGrid(ControlState xiState, params Contact[] xiContacts)
				: base(xiContacts)
			{
				mControlState = xiState;
			}

			public UltraGrid Grid { get { return mGrid; } }
		}

		public GridEditTests()
		{
			mProject = Interface.Instance.CreateNewProject(true, null);
			CommandManager.Instance.ClearUndoStacks();
			mAnn = GridCsvExportTests.NewContact(mProject, "Ann Other", "A Works");
			mBob = GridCsvExportTests.NewContact(mProject, "Bob Smith", "B Parts");
			mController = ViewControllerFactory.Instance.CreateController(eViewType.ContactList);
			mGrid = new EditGrid(mController.GetBodyControlState(), mAnn, mBob);
			mGrid.OnControlChanged += mController.ChangeEventHandler;
			mGrid.OnControlDestroyed += mController.DestroyEventHandler;
			mGrid.OnControlBatchStart += mController.StartBatchEventHandler;
			mGrid.OnControlBatchEnd += mController.EndBatchEventHandler;
			mGrid.OnControlStateChanged += mController.StateChangeEventHandler;
		}

		public void Dispose()
		{
			CommandManager.Instance.ClearUndoStacks();
			Interface.Instance.CloseFile();
		}

		[Fact]
		public void ADeletedContactHandsOverToTheChosenContactAndComesBackOnUndo()
		{
			// The grid asks which contact takes over; the first one offered is chosen.
			System.Windows.Forms.Timer lAnswer = new System.Windows.Forms.Timer { Interval = 100 };
			lAnswer.Tick += delegate
			{
				// Windows of tests running alongside come and go, so the list is copied and a
				// change under the copy waits for the next tick.
				System.Windows.Forms.Form[] lOpen;
				try
				{
					lOpen = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToArray();
				}
				catch (InvalidOperationException)
				{
					return;
				}
				foreach (System.Windows.Forms.Form lForm in lOpen)
				{
					if (lForm is ContactSelect)
					{
						lAnswer.Stop();
						lForm.Controls.OfType<System.Windows.Forms.ComboBox>().First().SelectedIndex = 0;
						lForm.Controls.OfType<System.Windows.Forms.Button>().First(xiButton => xiButton.DialogResult == System.Windows.Forms.DialogResult.OK).PerformClick();
						return;
					}
				}
			};
			lAnswer.Start();
			mGrid.Grid.ActiveCell = mGrid.Grid.Rows[0].Cells[0];

			mGrid.DeleteSelection(false);
			lAnswer.Dispose();

			Assert.DoesNotContain(mAnn, mProject.Contacts.Cast<Contact>());
			Assert.Contains(mBob, mProject.Contacts.Cast<Contact>());
			Assert.True(CommandManager.Instance.Undo());
			Assert.Contains(mAnn, mProject.Contacts.Cast<Contact>());
		}

		[Fact]
		public void AHiddenContactIsHiddenFromTheListInOneUndoStep()
		{
			mGrid.Grid.ActiveCell = mGrid.Grid.Rows[1].Cells[0];

			mGrid.HideSelection();

			Assert.True(mBob.ContactListHidden);
			Assert.False(mAnn.ContactListHidden);
			Assert.True(CommandManager.Instance.Undo());
			Assert.False(mBob.ContactListHidden);
		}

		[Fact]
		public void SortingZToAOnTheCompanyColumnOrdersTheContactsByItDescending()
		{
			GridControlState lState = (GridControlState) mController.GetBodyControlState();
			mGrid.Grid.ActiveCell = mGrid.Grid.Rows[0].Cells["ContactCompany"];

			mGrid.SortBySelectedColumn(GridControlState.eSortOrder.ZA);

			Assert.Equal(GridControlState.eSortOrder.ZA, lState.ColumnSortOrder[0].SortOrder);
			ArrayList lContacts = new ArrayList(new Contact[] { mAnn, mBob });
			lContacts.Sort(lState.SortOrder[0]);
			Assert.Equal(new object[] { mBob, mAnn }, lContacts.ToArray());
		}

		[Fact]
		public void ClearingTheFiltersLeavesNoneAndUndoBringsThemBack()
		{
			GridControlState lState = (GridControlState) mController.GetBodyControlState();
			lState.ColumnFilters = new GridControlState.GridBaseFilter[] { null };

			mGrid.ClearAllFilters();

			Assert.Empty(lState.ColumnFilters);
			Assert.True(CommandManager.Instance.Undo());
			Assert.Single(lState.ColumnFilters);
		}

		[Fact]
		public void TheProjectTeamFiltersYesAndNoEntriesMatchTheContactsInAndOutOfTheTeam()
		{
			mAnn.ProjectTeam = true;
			mBob.ProjectTeam = false;
			EditGrid lGrid = new EditGrid(mController.GetBodyControlState(), mAnn, mBob);
			ContactListColumnHelper lHelper = new ContactListColumnHelper();
			UltraGridColumn lColumn = lGrid.Grid.DisplayLayout.Bands[0].Columns[GridControlState.eColumnName.ProjectTeam.ToString()];

			Infragistics.Win.ValueListItem[] lItems = lHelper.ShowItemsInFilter(GridControlState.eColumnName.ProjectTeam);
			FilterCondition lYes = lHelper.NewFilterCondition(GridControlState.eColumnName.ProjectTeam, lColumn, FilterComparisionOperator.Equals, lItems[0].DataValue);
			FilterCondition lNo = lHelper.NewFilterCondition(GridControlState.eColumnName.ProjectTeam, lColumn, FilterComparisionOperator.Equals, lItems[1].DataValue);

			Assert.True(lYes.MeetsCriteria(lGrid.Grid.Rows[0]));
			Assert.False(lYes.MeetsCriteria(lGrid.Grid.Rows[1]));
			Assert.True(lNo.MeetsCriteria(lGrid.Grid.Rows[1]));
		}

		[Fact]
		public void ClearingTheValueOfAnImpactOrIssueStatusEditorLeavesNoItemSelected()
		{
			TalraBex.ControlLib.Grid.Editors.ImpactComboEditor lImpact = new TalraBex.ControlLib.Grid.Editors.ImpactComboEditor();
			TalraBex.ControlLib.Grid.Editors.IssueStatusComboEditor lStatus = new TalraBex.ControlLib.Grid.Editors.IssueStatusComboEditor();
			lImpact.Value = eIssueImpact.High;
			lStatus.Value = eIssueStatus.Live;

			lImpact.Value = null;
			lStatus.Value = null;

			Assert.Null(lImpact.SelectedItem);
			Assert.Null(lStatus.SelectedItem);
		}
	}
}

namespace TalraBex.Tests
{
	/// <summary>
	/// The grids give a new event its description as a bullet of their own making (ActivityGroupDetailGrid.FireAddCommand,
	/// the action list over time's typed cell); the event's text is read and written through that bullet.
	/// </summary>
	public class EventDescriptionTests
	{
		[Fact]
		public void TheBulletAGridGivesANewEventIsItsDescription()
		{
			TalraBex.DataModel.Interface.Instance.CreateNewProject(true, null);
			TalraBex.DataModel.Objects.Event lEvent = (TalraBex.DataModel.Objects.Event)TalraBex.DataModel.Interface.Instance.CreateObjectFromType(typeof(TalraBex.DataModel.Objects.Event), Guid.NewGuid());
			TalraBex.DataModel.Objects.Bullet lBullet = (TalraBex.DataModel.Objects.Bullet)TalraBex.DataModel.Interface.Instance.CreateObjectFromType(typeof(TalraBex.DataModel.Objects.Bullet), Guid.NewGuid());
			lBullet.Type = TalraBex.DataModel.Objects.eBulletType.Highlight;
			lBullet.Text = "Call the supplier";

			lEvent.Description = lBullet;

			Assert.Equal("Call the supplier", lEvent.DescriptionText);
			lEvent.DescriptionText = "Call the supplier again";
			Assert.Equal("Call the supplier again", lBullet.Text);
		}
	}
}
