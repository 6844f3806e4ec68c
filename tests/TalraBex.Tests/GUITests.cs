using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Win32;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.GUI;
using TalraBex.GUI.Licensing;
using TalraBex.GUI.UIControls;
using Xunit;

namespace TalraBex.Tests
{
	/// <summary>
	/// The program's command line: what the first activation will open.
	/// </summary>
	public class MainArgumentTests : IDisposable
	{
		private readonly MainForm mForm;

		public MainArgumentTests()
		{
			// Only the fields the command line writes are needed, not a built window.
			mForm = (MainForm)FormatterServices.GetUninitializedObject(typeof(MainForm));
			GC.SuppressFinalize(mForm);
		}

		public void Dispose()
		{
			ScriptCommand.ScriptingEnabled = false;
		}

		[Fact]
		public void NoArgumentShowsTheLandingPage()
		{
			mForm.HandleArguments(new string[0]);

			Assert.True(mForm.ShowLandingPageOnActivate);
			Assert.True(string.IsNullOrEmpty(mForm.FileToLoad));
		}

		[Fact]
		public void OneFileIsLoadedInsteadOfTheLandingPage()
		{
			mForm.HandleArguments(new string[] { "plan.pxp" });

			Assert.False(mForm.ShowLandingPageOnActivate);
			Assert.Equal("plan.pxp", mForm.FileToLoad);
		}

		[Fact]
		public void SaveScriptNameGetsThePxsExtension()
		{
			mForm.HandleArguments(new string[] { "/savescript:name" });

			Assert.True(ScriptCommand.ScriptingEnabled);
			Assert.Equal("name.pxs", ScriptCommand.Filename);
			// A switch is not a file, so the landing page is still shown.
			Assert.True(mForm.ShowLandingPageOnActivate);
		}

		[Fact]
		public void SaveScriptNameShorterThanTheExtensionGetsThePxsExtension()
		{
			mForm.HandleArguments(new string[] { "/savescript:run" });

			Assert.Equal("run.pxs", ScriptCommand.Filename);
		}

		[Fact]
		public void SaveScriptNameWithTheExtensionInAnyCaseIsKept()
		{
			mForm.HandleArguments(new string[] { "/savescript:Run.PXS", "plan.pxp" });

			Assert.Equal("Run.PXS", ScriptCommand.Filename);
			Assert.Equal("plan.pxp", mForm.FileToLoad);
		}
	}

	/// <summary>
	/// WireUpControls: a tool's attributes bind it to its handler and its enable rules.
	/// </summary>
	public class WireUpControlsTests
	{
		private class Tools
		{
			[TargetEvent("HelpContents")]
			public TalraBexButtonTool Help = new TalraBexButtonTool("TestHelpContents");

			[ApplicationState(ApplicationStateManager.StateItem.DisplayModeLandingPage, new object[] { false }, ApplicationStateManager.Operator.NotEqualTo)]
			public TalraBexButtonTool Save = new TalraBexButtonTool("TestSave");

			[ContextRegistryKey("RecentFiles", "RecentFile2")]
			[TargetEvent("LoadRecentFile")]
			public TalraBexButtonTool Recent = new TalraBexButtonTool("TestRecentFile2");
		}

		[Fact]
		public void AToolRunsTheHandlerItsTargetEventNames()
		{
			Tools tools = new Tools();
			MainForm.WireUpControls(tools);
			int raised = 0;
			UIControlHandler.HelpRequestedHandler handler = delegate { raised++; };
			UIControlHandler.Instance.OnHelpRequested += handler;
			try
			{
				tools.Help.ButtonClicked(tools.Help, new ToolClickEventArgs(tools.Help, null));
			}
			finally
			{
				UIControlHandler.Instance.OnHelpRequested -= handler;
			}

			Assert.Equal(1, raised);
		}

		[Fact]
		public void AToolFollowsItsApplicationStateRule()
		{
			bool loaded = ApplicationStateManager.Instance.ProjectLoaded;
			try
			{
				ApplicationStateManager.Instance.ProjectLoaded = false;
				Tools tools = new Tools();
				MainForm.WireUpControls(tools);
				Assert.False(tools.Save.SharedProps.Enabled);

				ApplicationStateManager.Instance.ProjectLoaded = true;
				Assert.True(tools.Save.SharedProps.Enabled);
			}
			finally
			{
				ApplicationStateManager.Instance.ProjectLoaded = loaded;
			}
		}

		[Fact]
		public void AToolCarriesItsRegistryKeyForTheHandler()
		{
			Tools tools = new Tools();
			MainForm.WireUpControls(tools);

			Assert.Equal("RecentFiles", tools.Recent.RetrieveAttributeValue(ContextRegistryKeyAttribute.LookupNameCategory));
			Assert.Equal("RecentFile2", tools.Recent.RetrieveAttributeValue(ContextRegistryKeyAttribute.LookupNameKey));
		}
	}

	/// <summary>
	/// A tool's ApplicationState rules: every rule must pass for the tool to be enabled.
	/// </summary>
	[Collection("DataModel")]
	public class ToolStateRuleTests
	{
		[Fact]
		public void AFailingFlagsRuleIsNotUndoneByALaterPassingOne()
		{
			ApplicationStateManager state = ApplicationStateManager.Instance;
			eASMProperties oldOverride = state.Override;
			TalraBex.DataModel.UIState.eControlType oldControl = state.ActiveControl;
			System.Reflection.PropertyInfo overrideProperty = typeof(ApplicationStateManager).GetProperty("Override");
			System.Reflection.PropertyInfo controlProperty = typeof(ApplicationStateManager).GetProperty("ActiveControl");
			try
			{
				state.Override = eASMProperties.BulletTools;
				state.ActiveControl = TalraBex.DataModel.UIState.eControlType.TimelineViewTimeline;
				// Each kind of tool twice, with the failing rule on either property, so that one
				// of the two meets the failing rule before the passing one.
				foreach (bool overrideFails in new bool[] { true, false })
				{
					foreach (ToolBase tool in new ToolBase[] { new TalraBexButtonTool("TestRuleButton"), new TalraBexStateButton("TestRuleState"),
						new TalraBexFontSizeTool("TestRuleSize"), new TalraBexPopupMenuTool("TestRuleMenu"), new TalraBexPopupColourPicker("TestRuleColour") })
					{
						ITalraBexUIControl control = (ITalraBexUIControl)tool;
						control.ValidLicense = true;
						control.StoreApplicationStateValue(overrideProperty, new object[] { overrideFails ? eASMProperties.EntireRowSelected : eASMProperties.BulletTools }, ApplicationStateManager.Operator.HasFlags);
						control.StoreApplicationStateValue(controlProperty, new object[] { overrideFails ? TalraBex.DataModel.UIState.eControlType.TimelineViewTimeline : TalraBex.DataModel.UIState.eControlType.Table }, ApplicationStateManager.Operator.HasFlags);

						control.ApplicationStateChanged(null, EventArgs.Empty);

						Assert.False(tool.SharedProps.Enabled, tool.GetType().Name);
					}
				}
			}
			finally
			{
				state.Override = oldOverride;
				state.ActiveControl = oldControl;
			}
		}
	}

	/// <summary>
	/// The licensing dialogue at start: Continue only while the trial lasts. Each test sets the
	/// trial's start in the settings store LicenseManager reads, and puts the old value back.
	/// </summary>
	public class LicensingSplashTests
	{
		private const string LICENSING_KEY = @"Software\BrisaNo\UserData\" + TalraBex.Constants.Config.RegistryKeys.SubKeys.LICENSING;
		private const string TRIAL_START = "TrialStart";

		private static void WithTrialStartedDaysAgo(int xiDays, Action xiTest)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(LICENSING_KEY))
			{
				object old = key.GetValue(TRIAL_START);
				key.SetValue(TRIAL_START, DateTime.UtcNow.AddDays(-xiDays).ToString("o", CultureInfo.InvariantCulture));
				try
				{
					xiTest();
				}
				finally
				{
					if (old == null)
					{
						key.DeleteValue(TRIAL_START, false);
					}
					else
					{
						key.SetValue(TRIAL_START, old);
					}
				}
			}
		}

		private static Button FindButton(Form xiForm, string xiName)
		{
			return (Button)xiForm.Controls.Find(xiName, true)[0];
		}

		[Fact]
		public void ContinueInAnUnexpiredTrialReturnsOk()
		{
			WithTrialStartedDaysAgo(1, delegate
			{
				using (LicensingSplash splash = new LicensingSplash())
				{
					splash.Show();
					Button continueButton = FindButton(splash, "btnContinue");
					Assert.True(continueButton.Visible);

					continueButton.PerformClick();

					Assert.Equal(DialogResult.OK, splash.DialogResult);
				}
			});
		}

		[Fact]
		public void ContinueIsNotOfferedOnceTheTrialHasExpired()
		{
			WithTrialStartedDaysAgo(LicenseManager.TRIAL_DAYS + 1, delegate
			{
				using (LicensingSplash splash = new LicensingSplash())
				{
					splash.Show();

					Assert.False(FindButton(splash, "btnContinue").Visible);
					Assert.True(FindButton(splash, "btnQuit").Visible);
					Assert.False(LicenseManager.Instance.LicenseValid());
				}
			});
		}
	}
}

namespace TalraBex.Tests
{
	public class PowerPointExportTests
	{
		/// <summary>Draws each page into a bitmap; the pages' output is not kept.</summary>
		private class BitmapExportController : TalraBex.GUI.Printing.TalraBexExportPrintControllerBase
		{
			public bool Ended;

			public override System.Drawing.Graphics OnStartPage(TalraBex.GUI.Printing.TalraBexExportPrintDocument xiDocument, TalraBex.GUI.Printing.ExportPageEventArgs e)
			{
				return System.Drawing.Graphics.FromImage(new System.Drawing.Bitmap(200, 100));
			}

			public override void OnEndPrint(TalraBex.GUI.Printing.TalraBexExportPrintDocument xiDocument, TalraBex.GUI.Printing.ExportPageEventArgs e)
			{
				Ended = true;
			}
		}

		[Fact]
		public void AnExportThatFailsOnAPageReachesTheCaller()
		{
			BitmapExportController controller = new BitmapExportController();
			// A document without the page it is asked for.
			TalraBex.GUI.Printing.TalraBexExportPrintDocument document = new TalraBex.GUI.Printing.TalraBexExportPrintDocument(new TalraBex.GUI.Printing.PageToPrint[0], false);
			document.ExportController = controller;
			Form mainForm = ApplicationStateManager.Instance.MainForm;
			using (Form form = new Form())
			{
				ApplicationStateManager.Instance.MainForm = form;
				try
				{
					Assert.Throws<IndexOutOfRangeException>(() => document.Export());
				}
				finally
				{
					ApplicationStateManager.Instance.MainForm = mainForm;
				}
			}

			// The export is still ended, and the program is no longer printing.
			Assert.True(controller.Ended);
			Assert.False(ApplicationStateManager.Instance.IsPrinting);
		}

		[Fact]
		public void ExportStartsFromTheShippedTemplate()
		{
			Interface.Instance.CreateNewProject(true, null);
			string folder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Welnovan", "Swiftlight");
			System.IO.Directory.CreateDirectory(folder);
			System.IO.File.Delete(System.IO.Path.Combine(folder, "ExportTemplate.pot"));

			// With no template of the user's, the one inside the program is written out and opened.
			new TalraBex.GUI.Printing.PowerPointPrintController(System.IO.Path.GetTempFileName(), false, 96);
			Assert.True(System.IO.File.Exists(System.IO.Path.Combine(folder, "ExportTemplate.pot")));
		}
	}
}

namespace TalraBex.Tests
{
	/// <summary>
	/// Report an error: the dialogue zips the files it is given and mails the zip (the mail
	/// stand-in drops each message in the outbox folder named by MAPI_OUTBOX).
	/// </summary>
	public class ErrorReportTests
	{
		[Fact]
		public void TheReportMailsAZipOfTheScriptButNotAnAutosaveThatWasNotTicked()
		{
			string lOutbox = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "TalraBexOutbox" + Guid.NewGuid().ToString("N"));
			string lScript = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ErrorReport-test.txt.pxs");
			string lData = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ErrorReport-data.pxp");
			System.IO.File.WriteAllText(lScript, "script");
			System.IO.File.WriteAllText(lData, "data");
			Environment.SetEnvironmentVariable("MAPI_OUTBOX", lOutbox);
			try
			{
				using (TalraBex.GUI.Dialogues.EmailErrorDialogue lDialogue = new TalraBex.GUI.Dialogues.EmailErrorDialogue(true))
				{
					typeof(TalraBex.GUI.Dialogues.EmailErrorDialogue).GetField("mFilesToAttach", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
						.SetValue(lDialogue, new TalraBex.GUI.Dialogues.EmailErrorDialogue.ErrorFile[]
						{
							new TalraBex.GUI.Dialogues.EmailErrorDialogue.ErrorFile(lScript, false),
							new TalraBex.GUI.Dialogues.EmailErrorDialogue.ErrorFile(lData, true)
						});
					lDialogue.Show();
					((Button)lDialogue.Controls.Find("cmdSend", true)[0]).PerformClick();

					Assert.Equal(DialogResult.OK, lDialogue.DialogResult);
				}

				string lMessage = Assert.Single(System.IO.Directory.GetDirectories(lOutbox));
				Assert.Contains("To: support@errorreports.example", System.IO.File.ReadAllText(System.IO.Path.Combine(lMessage, "message.txt")));
				string lZip = Assert.Single(System.IO.Directory.GetFiles(lMessage, "ErrorDetails-*.zi_"));
				using (ICSharpCode.SharpZipLib.Zip.ZipFile lArchive = new ICSharpCode.SharpZipLib.Zip.ZipFile(lZip))
				{
					Assert.Equal(1, lArchive.Count);
					Assert.Equal("ErrorReport-test.txt.pxs", lArchive[0].Name);
				}
			}
			finally
			{
				Environment.SetEnvironmentVariable("MAPI_OUTBOX", null);
				System.IO.File.Delete(lScript);
				System.IO.File.Delete(lData);
				if (System.IO.Directory.Exists(lOutbox))
				{
					System.IO.Directory.Delete(lOutbox, true);
				}
			}
		}
	}

	/// <summary>
	/// The toolbar menu of the main window: each entry shows or hides its toolbar.
	/// </summary>
	[Collection("DataModel")]
	public class ToolbarMenuTests
	{
		[Fact]
		public void TheToolbarsMenuEntryHidesAndShowsItsToolbar()
		{
			System.Reflection.BindingFlags lFlags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public;
			// The program has one main window: those of earlier tests would toggle the toolbar too.
			typeof(UIControlHandler).GetField("mcxToolbarMenuClick", lFlags).SetValue(UIControlHandler.Instance, null);
			MainForm lForm = new MainForm();
			lForm.InitialiseForm();
			GC.SuppressFinalize(lForm);
			TalraBexButtonTool lEntry = (TalraBexButtonTool)typeof(MainForm).GetField("usrButtonToolConfigurationToolbarStandard", lFlags).GetValue(lForm);
			UltraToolbar lToolbar = (UltraToolbar)typeof(MainForm).GetField("usrToolbarStandard", lFlags).GetValue(lForm);
			bool lShown = lToolbar.Visible;

			lEntry.ButtonClicked(lEntry, new ToolClickEventArgs(lEntry, null));
			Assert.Equal(!lShown, lToolbar.Visible);

			lEntry.ButtonClicked(lEntry, new ToolClickEventArgs(lEntry, null));
			Assert.Equal(lShown, lToolbar.Visible);
		}
	}
}

namespace TalraBex.Tests
{
	/// <summary>
	/// A script recorded while /savescript is on is played back by /script: the project is made
	/// again with the recorded ids, and the recorded commands are run on it.
	/// </summary>
	[Collection("DataModel")]
	public class ScriptPlaybackTests : IDisposable
	{
		public void Dispose()
		{
			ScriptCommand.ScriptingEnabled = false;
			TalraBex.Commands.CommandManager.Instance.ClearUndoStacks();
			Interface.Instance.CloseFile();
		}

		[Fact]
		public void ARecordedScriptIsPlayedBackFromTheCommandLine()
		{
			string script = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".pxs");
			((System.Collections.ArrayList)typeof(ScriptCommand).GetField("mCommandList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
			ScriptCommand.ScriptingEnabled = true;
			TalraBex.DataModel.Objects.Contact recorded = (TalraBex.DataModel.Objects.Contact)Interface.Instance.CreateNewProject(true, null).Contacts[0];
			TalraBex.Commands.CommandManager.Instance.ExecuteCommand(new TalraBex.Commands.UpdateCommand(recorded, typeof(TalraBex.DataModel.Objects.Contact).GetProperty("Name"), "Fiona Reid", TalraBex.Commands.eUndoBehaviour.Normal));
			ScriptCommand.FlushList(script);
			ScriptCommand.ScriptingEnabled = false;
			Interface.Instance.CloseFile();
			TalraBex.DataModel.DataObjectBase.ClearGuids();

			MainForm form = (MainForm)FormatterServices.GetUninitializedObject(typeof(MainForm));
			GC.SuppressFinalize(form);
			Form mainForm = ApplicationStateManager.Instance.MainForm;
			ApplicationStateManager.Instance.MainForm = form;
			try
			{
				form.HandleArguments(new string[] { "/script", script });
			}
			finally
			{
				ApplicationStateManager.Instance.MainForm = mainForm;
			}

			TalraBex.DataModel.Objects.Contact played = (TalraBex.DataModel.Objects.Contact)Interface.Instance.CurrentProject.Contacts[0];
			Assert.NotSame(recorded, played);
			Assert.Equal(recorded.Guid, played.Guid);
			Assert.Equal("Fiona Reid", played.Name);
		}
	}
}

namespace TalraBex.Tests
{
	public class SplashScreenTests
	{
		[Fact]
		public void TheSplashFadesOutWhenTheMainWindowSaysSo()
		{
			SplashScreen.ShowSplashScreen();
			System.Reflection.FieldInfo screenField = typeof(SplashScreen).GetField("mSplashScreen", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
			System.Threading.Thread thread = (System.Threading.Thread)typeof(SplashScreen).GetField("mSplashThread", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
			for (int i = 0; i < 100 && (screenField.GetValue(null) == null || !((Form)screenField.GetValue(null)).Visible); i++)
			{
				System.Threading.Thread.Sleep(50);
			}

			// Left alone, the splash stays for 15 seconds; told to close, it fades out at once.
			SplashScreen.CloseForm();

			Assert.True(thread.Join(5000));
		}
	}
}

namespace TalraBex.Tests
{
	/// <summary>
	/// The main window from its first showing: the landing page, a new blank project made from
	/// it, closing the project again, and the Help menu's transfer entry in the trial.
	/// </summary>
	[Collection("DataModel")]
	public class MainWindowProjectTests : IDisposable
	{
		private readonly MainForm mForm;
		private readonly Form mMainFormBefore;

		public MainWindowProjectTests()
		{
			mMainFormBefore = ApplicationStateManager.Instance.MainForm;
			// The window starts as the program does, with no project open.
			Interface.Instance.CloseFile();
			TalraBex.Commands.CommandManager.Instance.ClearUndoStacks();
			TalraBex.Commands.CommandManager.Instance.SetLastSaveData();
			mForm = new MainForm();
			mForm.InitialiseForm();
			mForm.CreateControl();
			mForm.HandleArguments(new string[0]);
			GC.SuppressFinalize(mForm);
			mForm.Show();
			// The first paint runs the first activation.
			mForm.Refresh();
			Application.DoEvents();
		}

		public void Dispose()
		{
			mForm.Hide();
			TalraBex.Commands.CommandManager.Instance.ClearUndoStacks();
			Interface.Instance.CloseFile();
			ApplicationStateManager.Instance.MainForm = mMainFormBefore;
		}

		private T Field<T>(string xiName)
		{
			return (T)typeof(MainForm).GetField(xiName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(mForm);
		}

		private void Click(string xiTool)
		{
			TalraBexButtonTool lTool = Field<TalraBexButtonTool>(xiTool);
			lTool.ButtonClicked(lTool, new ToolClickEventArgs(lTool, null));
		}

		[Fact]
		public void NewOnTheLandingPageMakesABlankProject()
		{
			Control lLanding = Field<Control>("mLandingPage");
			Assert.True(lLanding.Visible);
			LinkLabel lNew = (LinkLabel)lLanding.Controls[0].Controls[0];

			lNew.GetType().GetMethod("OnLinkClicked", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.Invoke(lNew, new object[] { new LinkLabelLinkClickedEventArgs(lNew.Links[0]) });

			Assert.False(lLanding.Visible);
			Assert.True(ApplicationStateManager.Instance.ProjectLoaded);
			Assert.Equal(1, Interface.Instance.CurrentProject.Contacts.Count);
			Assert.False(TalraBex.Commands.CommandManager.Instance.ChangesMadeSinceSave());
		}

		[Fact]
		public void CloseGoesBackToTheLandingPage()
		{
			Click("usrButtonToolNew");
			Assert.NotNull(Interface.Instance.CurrentProject);

			Click("usrButtonToolClose");

			Assert.Null(Interface.Instance.CurrentProject);
			Assert.False(ApplicationStateManager.Instance.ProjectLoaded);
			Assert.True(Field<Control>("mLandingPage").Visible);
		}

		[Fact]
		public void AutoSaveRunsAtTheConfiguredInterval()
		{
			Assert.Equal(TalraBex.ConfigLibrary.Config.Instance.AutoSaveIntervalMilliseconds, Field<Timer>("timAutoSaveTimer").Interval);
		}

		[Fact]
		public void EndScrollsFromPartWayDownToTheBottom()
		{
			DataScreen lScreen = mForm.DataScreen;
			VScrollBar lBar = (VScrollBar)typeof(DataScreen).GetField("scrVertical", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(lScreen);
			lBar.Maximum = 2000;
			lBar.LargeChange = 600;
			lBar.Value = 300;

			typeof(DataScreen).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(object), typeof(KeyEventArgs) }, null)
				.Invoke(lScreen, new object[] { lScreen, new KeyEventArgs(Keys.End) });

			// The bar cannot pass Maximum less one page.
			Assert.Equal(1400, lBar.Value);
		}

		[Fact]
		public void HelpTransferActivationIsCaptionedAndGreyedInTheTrial()
		{
			ToolBase lEntry = Field<UltraToolbarsManager>("usrToolbarManager").Tools["HelpTransferActivation"];

			Assert.True(LicenseManager.Instance.TrialModeCached());
			Assert.Equal(TalraBex.Language.StringCache.Instance["MenuHelpTransferActivationText"], lEntry.SharedProps.Caption);
			Assert.False(lEntry.SharedProps.Enabled);
		}
	}
}

namespace TalraBex.Tests
{
	/// <summary>
	/// Edit menu jobs run from their UIControlHandler handlers: the context menu's Add, Replace
	/// All and setting the baseline.
	/// </summary>
	[Collection("DataModel")]
	public class EditHandlerTests : IDisposable
	{
		private class Tools
		{
			[TargetEvent("ContextMenuAdd")]
			[ContextObjectType(eDataModelItemType.ActionPoint)]
			public TalraBexButtonTool AddAction = new TalraBexButtonTool("TestContextAddAction");
		}

		public void Dispose()
		{
			TalraBex.Commands.CommandManager.Instance.ClearUndoStacks();
			Interface.Instance.CloseFile();
		}

		[Fact]
		public void ContextAddActionHandsTheViewANewAction()
		{
			Interface.Instance.CreateNewProject(true, null);
			Tools tools = new Tools();
			MainForm.WireUpControls(tools);
			IProjectDataObjectBaseRO added = null;
			// Main windows of other tests leave their data screens listening, with no view open to
			// take the item; only this test's listener is kept while it runs.
			System.Reflection.FieldInfo listeners = typeof(UIControlHandler).GetField("mcxAddObject", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			object others = listeners.GetValue(UIControlHandler.Instance);
			listeners.SetValue(UIControlHandler.Instance, null);
			UIControlHandler.Instance.OnAddObjectRequested += delegate(object sender, TalraBex.GUI.Events.ContextMenuAddItemEventArgs e) { added = e.ObjectToAdd; };
			try
			{
				UIControlHandler.ContextMenuAdd(tools.AddAction, EventArgs.Empty);
			}
			finally
			{
				listeners.SetValue(UIControlHandler.Instance, others);
			}

			Assert.IsType<TalraBex.DataModel.Objects.ActionPoint>(added);
		}

		[Fact]
		public void ReplaceAllReplacesEveryMatchInTheMainWindowsFieldsWhateverTheCase()
		{
			Form old = ApplicationStateManager.Instance.MainForm;
			using (Form main = new Form())
			using (TalraBex.GUI.FindAndReplace.FindAndReplace dialogue = new TalraBex.GUI.FindAndReplace.FindAndReplace())
			{
				TextBox first = new TextBox { Text = "red car, red van", TabIndex = 0 };
				TextBox second = new TextBox { Text = "Red bus", TabIndex = 1 };
				main.Controls.Add(first);
				main.Controls.Add(second);
				main.Show();
				ApplicationStateManager.Instance.MainForm = main;
				try
				{
					dialogue.OpenReplaceFunctions();
					dialogue.Show();
					TextBox[] boxes = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<TextBox>(dialogue.Controls));
					boxes[0].Text = "red";
					boxes[1].Text = "blue";

					System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<Button>(dialogue.Controls))[2].PerformClick();

					Assert.Equal("blue car, blue van", first.Text);
					Assert.Equal("blue bus", second.Text);
				}
				finally
				{
					ApplicationStateManager.Instance.MainForm = old;
				}
			}
		}

		[Fact]
		public void SetBaselineCopiesTheGroupsDatesAndOneUndoTakesThemAllBack()
		{
			Interface.Instance.CreateNewProject(true, null);
			TalraBex.Commands.CommandManager.Instance.ClearUndoStacks();
			TalraBex.DataModel.Objects.ReadOnly.IActivityGroupRO group = null;
			foreach (TalraBex.DataModel.Objects.ReadOnly.IActivityGroupRO each in Interface.Instance.CurrentProject.ActivityGroups)
			{
				group = each;
			}
			DateTime unset = group.BaselineStartDate;

			UIControlHandler.SetBaseline(null, EventArgs.Empty);

			Assert.Equal(group.StartDate, group.BaselineStartDate);
			Assert.Equal(group.EndDate.Date, group.BaselineEndDate.Date);
			UIControlHandler.Undo(null, EventArgs.Empty);
			Assert.Equal(unset, group.BaselineStartDate);
			UIControlHandler.Redo(null, EventArgs.Empty);
			Assert.Equal(group.StartDate, group.BaselineStartDate);
		}
	}
}
