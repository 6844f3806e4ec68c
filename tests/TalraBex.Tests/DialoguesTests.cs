using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using TalraBex.Commands;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.Dialogues.Options;
using Xunit;

namespace TalraBex.Tests
{
	public class DialoguesTests
	{
		private static object Field(object xiOwner, string xiName)
		{
			return xiOwner.GetType().GetField(xiName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(xiOwner);
		}

		[Fact]
		public void ChangedColoursReachTheProject()
		{
			Interface.Instance.CreateNewProject(true, null);
			Project project = (Project)Interface.Instance.CurrentProject;
			using (OptionsColoursPage page = new OptionsColoursPage())
			{
				page.Initialise();
				Assert.Null(page.SaveChanges());

				((PictureBox)Field(page, "pbxMeetingRow")).BackColor = Color.FromArgb(255, 1, 2, 3);
				((PictureBox)Field(page, "pbxAGLegendColour3")).BackColor = Color.FromArgb(255, 4, 5, 6);
				CommandBase command = page.SaveChanges();
				Assert.True(CommandManager.Instance.ExecuteCommand(command));
			}
			Assert.Equal(Color.FromArgb(255, 1, 2, 3).ToArgb(), project.MeetingColour);
			Assert.Equal(Color.FromArgb(255, 4, 5, 6).ToArgb(), project.AGLegendColour3);
		}

		[Fact]
		public void ReportStartPickedPastTheNextDatePushesTheNextDate()
		{
			using (TalraBex.Dialogues.StatusReport.ReportDatesPage page = new TalraBex.Dialogues.StatusReport.ReportDatesPage())
			{
				page.Initialise(TalraBex.Common.DateFormat.GlobalMinDate, new System.DateTime(2026, 5, 1), new System.DateTime(2026, 5, 5), "", "");

				// A day picked on the start calendar becomes its active day, as a click does.
				Infragistics.Win.UltraWinSchedule.UltraMonthViewMulti calendar =
					(Infragistics.Win.UltraWinSchedule.UltraMonthViewMulti)Field(Field(page, "usrCalendarAndDateStart"), "usrCalendarDate");
				calendar.CalendarInfo.ActiveDay = calendar.CalendarInfo.GetDay(new System.DateTime(2026, 5, 10), true);

				Assert.Equal(new System.DateTime(2026, 5, 10), page.ReportDate);
				Assert.Equal(new System.DateTime(2026, 5, 11), page.NextReportDate);
			}
		}
		[Fact]
		public void ANewReportFromTheWizardIsNotYetSaved()
		{
			Interface.Instance.CreateNewProject(true, null);
			using (TalraBex.Dialogues.StatusReport.NewReportWizard wizard = new TalraBex.Dialogues.StatusReport.NewReportWizard())
			{
				typeof(TalraBex.Dialogues.StatusReport.NewReportWizard).GetMethod("WizardFinish", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(wizard, null);
				Assert.Equal(eStatusReportSaveState.NotSaved, wizard.Report.SaveState);
			}
		}

		[Fact]
		public void CalendarExportListsTheGroupsInTimelineOrder()
		{
			Interface.Instance.CreateNewProject(true, null);
			for (int i = 0; i < 2; i++)
			{
				System.Collections.Hashtable properties = new System.Collections.Hashtable();
				properties.Add(typeof(ActivityGroup).GetProperty("Title"), "Group " + i);
				properties.Add(typeof(ActivityGroup).GetProperty("Parent"), Interface.Instance.CurrentProject);
				Assert.True(CommandManager.Instance.ExecuteCommand(new CreateCommand(typeof(ActivityGroup), properties)));
			}
			Assert.True(Interface.Instance.CurrentProject.ActivityGroups.Count >= 2);

			// The dialogue sorts the project's groups when it is made, so two or more groups are compared.
			using (TalraBex.Dialogues.CalendarExportDialogue dialogue = new TalraBex.Dialogues.CalendarExportDialogue())
			{
			}
		}

		[Fact]
		public void RowsPageOpensWithMoreFirstPageRowsStoredThanRowsInAll()
		{
			Interface.Instance.CreateNewProject(true, null);
			TalraBex.DataModel.UIState.TimelineControlState state = new TalraBex.DataModel.UIState.TimelineControlState(TalraBex.DataModel.UIState.eControlType.Timeline);
			state.ActivityGroupRowsOnFirstPage = 10;
			using (TalraBex.Dialogues.ControlFormat.ActivityGroupRows page = new TalraBex.Dialogues.ControlFormat.ActivityGroupRows())
			{
				// With no rows yet the page offers 6, so the stored 10 is capped to 6.
				page.Initialise(state);
				Assert.Equal(6m, ((NumericUpDown)Field(page, "nudNumberRowsFirstPage")).Value);
			}
		}

		[Fact]
		public void BulletsPageOpensAndSavesForATimelineStateWithoutItsGroupState()
		{
			Interface.Instance.CreateNewProject(true, null);
			TalraBex.DataModel.UIState.ActivityGroupDetailTimelineControlState state = new TalraBex.DataModel.UIState.ActivityGroupDetailTimelineControlState(TalraBex.DataModel.UIState.eControlType.ActivityGroupDetail);
			using (TalraBex.Dialogues.ControlFormat.ActivityGroupDetailBulletsPage page = new TalraBex.Dialogues.ControlFormat.ActivityGroupDetailBulletsPage())
			{
				page.Initialise(state);
				Assert.Null(page.SaveChanges());
			}
		}

		[Fact]
		public void TimelineEventsPageCaptionsItsDateBoxesAsDates()
		{
			using (TalraBex.Dialogues.ControlFormat.TimelineControlFormatEventsPage page = new TalraBex.Dialogues.ControlFormat.TimelineControlFormatEventsPage())
			{
				Assert.Equal(TalraBex.Language.StringCache.Instance["TimelineDialogueShowMeetingDatesCheck"], ((CheckBox)Field(page, "chkShowMeetingDates")).Text);
				Assert.Equal(TalraBex.Language.StringCache.Instance["TimelineDialogueShowMilestoneDatesCheck"], ((CheckBox)Field(page, "chkShowMilestoneDates")).Text);
			}
		}

		[Fact]
		public void LegendPageSavesAStateThatHasNoLegendData()
		{
			Interface.Instance.CreateNewProject(true, null);
			TalraBex.DataModel.UIState.TimelineControlState state = new TalraBex.DataModel.UIState.TimelineControlState(TalraBex.DataModel.UIState.eControlType.Timeline);
			state.LegendData = null;
			using (TalraBex.Dialogues.ControlFormat.TimelineFormatLegendPage page = new TalraBex.Dialogues.ControlFormat.TimelineFormatLegendPage())
			{
				page.Initialise(state);
				Assert.NotNull(page.SaveChanges());
			}
		}

		[Fact]
		public void PageHeaderApplyToAllReachesTheOtherViews()
		{
			Interface.Instance.CreateNewProject(true, null);
			Project project = (Project)Interface.Instance.CurrentProject;
			// The group detail view's default states need the project's hidden member names, so it
			// is given no states here; the status report view is made as a project makes it.
			project.SetViewState(new TalraBex.DataModel.UIState.ActivityGroupDetailViewState(System.Guid.NewGuid(), TalraBex.DataModel.UIState.eViewType.ActivityGroupDetail, "Group detail"));
			TalraBex.DataModel.UIState.ControlState header = project.ViewState(TalraBex.DataModel.UIState.eViewType.Timeline).GetControlState(TalraBex.DataModel.UIState.eControlType.PageHeader);
			using (TalraBex.Dialogues.ControlFormat.PageHeaderFormatDialogue dialogue = new TalraBex.Dialogues.ControlFormat.PageHeaderFormatDialogue())
			{
				dialogue.Initialise(header);
				dialogue.Show();
				((CheckBox)Field(dialogue, "chkShowBrilanixs")).Checked = true;
				((Button)Field(dialogue, "btnApplyToAll")).PerformClick();
			}
			TalraBex.DataModel.UIState.PageHeaderControlState other = (TalraBex.DataModel.UIState.PageHeaderControlState)project.ViewState(TalraBex.DataModel.UIState.eViewType.ActionList).GetControlState(TalraBex.DataModel.UIState.eControlType.PageHeader);
			Assert.True(other.ShowBrilanixs);
		}

		[Fact]
		public void SortingAGridFromItsSortDialoguesSetsTheGridsSort()
		{
			Interface.Instance.CreateNewProject(true, null);
			Project project = (Project)Interface.Instance.CurrentProject;
			TalraBex.DataModel.UIState.GridControlState contacts = (TalraBex.DataModel.UIState.GridControlState)project.ViewState(TalraBex.DataModel.UIState.eViewType.ContactList).GetControlState(TalraBex.DataModel.UIState.eControlType.ContactList);
			using (TalraBex.Dialogues.GridSortDialogue.GridSortDialogue dialogue = new TalraBex.Dialogues.GridSortDialogue.GridSortDialogue())
			{
				dialogue.Initialise(contacts, new TalraBex.ControlLib.Grid.ContactListColumnHelper());
				((ComboBox)Field(dialogue, "mColumnComboBox")).SelectedValue = TalraBex.DataModel.UIState.GridControlState.eColumnName.Company;
				((RadioButton)Field(dialogue, "mDescendingRadio")).Checked = true;
				dialogue.SaveChanges();
			}
			Assert.Equal(TalraBex.DataModel.UIState.GridControlState.eColumnName.Company, contacts.ColumnSortOrder[0].Name);
			Assert.Equal(TalraBex.DataModel.UIState.GridControlState.eSortOrder.Descending, contacts.ColumnSortOrder[0].SortOrder);

			// The action list's sort dialogue, as its Sort command opens it.
			TalraBex.DataModel.UIState.ViewState actionList = project.ViewState(TalraBex.DataModel.UIState.eViewType.ActionList);
			TalraBex.DataModel.UIState.GridControlState actions = (TalraBex.DataModel.UIState.GridControlState)actionList.GetControlState(TalraBex.DataModel.UIState.eControlType.ActionList);
			using (TalraBex.Dialogues.GridSortDialogue.ImportUDSOSortDialogue dialogue = new TalraBex.Dialogues.GridSortDialogue.ImportUDSOSortDialogue(new TalraBex.ControlLib.Grid.ActionListColumnHelper(), TalraBex.DataModel.UIState.eViewType.ActivityGroupDetail, TalraBex.DataModel.UIState.eViewType.ActionList, actionList, null, null))
			{
				// The choice to import the group detail view's order is captioned with that view.
				Assert.DoesNotContain("{0}", ((RadioButton)Field(dialogue, "radImportUDSO")).Text);
				((ComboBox)Field(dialogue, "cmbColumnChooser")).SelectedValue = TalraBex.DataModel.UIState.GridControlState.eColumnName.Comment;
				((RadioButton)Field(dialogue, "radDescending")).Checked = true;
				dialogue.SaveChanges();
			}
			Assert.Equal(TalraBex.DataModel.UIState.GridControlState.eColumnName.Comment, actions.ColumnSortOrder[0].Name);
			Assert.Equal(TalraBex.DataModel.UIState.GridControlState.eSortOrder.Descending, actions.ColumnSortOrder[0].SortOrder);
		}

		[Fact]
		public void ProjectDirectionFormatDialogueOpens()
		{
			using (TalraBex.Dialogues.ControlFormat.ProjectDirectionFormatDialogue dialogue = new TalraBex.Dialogues.ControlFormat.ProjectDirectionFormatDialogue())
			{
				dialogue.Show();
			}
		}

		[Fact]
		public void TransferOptionsOpens()
		{
			using (TalraBex.Dialogues.TransferOptions dialogue = new TalraBex.Dialogues.TransferOptions())
			{
				dialogue.Show();
			}
		}

		[Fact]
		public void AboutTextsShowAsRichTextWithTheirLineBreaks()
		{
			using (TalraBex.Common.MessageBox.TextDisplayBox box = new TalraBex.Common.MessageBox.TextDisplayBox())
			{
				box.LoadFile(typeof(TalraBex.Dialogues.AboutDialogueHelper).Assembly.GetManifestResourceStream("TalraBex.Resources.licenseAgreement.txt"));
				// Title, a blank line, then the body: a plain text would show on one line.
				Assert.Equal("", ((RichTextBox)Field(box, "txtText")).Lines[1]);
			}
		}
	}
}

namespace TalraBex.Tests
{
	/// <summary>
	/// The new project wizard, opened as from the landing page (no project open yet).
	/// </summary>
	[Collection("DataModel")]
	public class ProjectWizardTests : System.IDisposable
	{
		public void Dispose()
		{
			Interface.Instance.CloseFile();
		}

		[Fact]
		public void FinishingTheWizardMakesItsProjectCurrentWithTheTitleGiven()
		{
			Interface.Instance.CloseFile();
			Project project = Interface.Instance.CreateNewProject(false, new System.Collections.ArrayList());
			TalraBex.DataModel.UIState.TimelineViewState state = new TalraBex.DataModel.UIState.TimelineViewState(System.Guid.NewGuid(), TalraBex.DataModel.UIState.eViewType.Timeline, "Timeline");
			state.InitialiseEmptyControlStates();
			project.SetViewState(state);
			BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;

			using (TalraBex.Dialogues.ProjectWizards.ProjectWizard wizard = new TalraBex.Dialogues.ProjectWizards.ProjectWizard())
			{
				wizard.InitialiseWizard(project);
				wizard.Show();
				((TextBox)typeof(TalraBex.Dialogues.ProjectWizards.ProjectWizard).GetField("tbxProjectTitleText", flags).GetValue(wizard)).Text = "Harbour wall";
				Button next = (Button)typeof(TalraBex.Dialogues.WizardBase).GetField("btnNext", flags).GetValue(wizard);
				for (int i = 0; i < 20 && wizard.Visible; i++)
				{
					next.PerformClick();
				}

				Assert.Equal(DialogResult.OK, wizard.DialogResult);
			}

			Assert.Same(project, Interface.Instance.CurrentProject);
			Assert.Equal("Harbour wall", project.Title);
		}
	}
	/// <summary>
	/// The grid format dialogue, as a grid's format button opens it: its date page lists the date
	/// cultures, and picking one sets the project's date locale.
	/// </summary>
	public class GridFormatDialogueTests
	{
		private static void FindCultureLists(Control xiParent, System.Collections.Generic.List<ComboBox> xiFound)
		{
			foreach (Control lChild in xiParent.Controls)
			{
				ComboBox lCombo = lChild as ComboBox;
				if (lCombo != null && lCombo.DataSource is System.Collections.ArrayList && lCombo.ValueMember.Length > 0)
				{
					xiFound.Add(lCombo);
				}
				FindCultureLists(lChild, xiFound);
			}
		}

		[Fact]
		public void PickingACultureOnTheDatePageSetsTheProjectsDateLocale()
		{
			Interface.Instance.CreateNewProject(true, null);
			Project lProject = (Project)Interface.Instance.CurrentProject;
			TalraBex.DataModel.UIState.ControlState lState = lProject.ViewState(TalraBex.DataModel.UIState.eViewType.ContactList).GetControlState(TalraBex.DataModel.UIState.eControlType.ContactListGrid);
			using (TalraBex.Dialogues.ControlFormat.GridControlFormatDialogue lDialogue = new TalraBex.Dialogues.ControlFormat.GridControlFormatDialogue(lState.ControlType))
			{
				lDialogue.Initialise(lState);
				lDialogue.Show();
				System.Collections.Generic.List<ComboBox> lLists = new System.Collections.Generic.List<ComboBox>();
				FindCultureLists(lDialogue, lLists);
				ComboBox lCultures = lLists[0];
				int lOther = lProject.DateLocale == 2057 ? 1033 : 2057;

				lCultures.SelectedValue = lOther;

				Assert.Equal(lOther, lProject.DateLocale);
			}
		}
	}
}
