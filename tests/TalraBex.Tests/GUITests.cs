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
	public class ToolbarMenuTests
	{
		[Fact]
		public void TheToolbarsMenuEntryHidesAndShowsItsToolbar()
		{
			MainForm lForm = new MainForm();
			lForm.InitialiseForm();
			GC.SuppressFinalize(lForm);
			System.Reflection.BindingFlags lFlags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public;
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
