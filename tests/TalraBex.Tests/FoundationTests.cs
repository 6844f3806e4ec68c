using System;
using System.Collections.Specialized;
using System.IO;
using TalraBex.ConfigLibrary;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using Xunit;

// The program's static state (Trace, Config, the singletons) is used by one thread, as in the program.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TalraBex.Tests.NoBackgroundPagination]

namespace System.Runtime.CompilerServices
{
	internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace TalraBex.Tests
{
	/// <summary>
	/// The tests drive the views themselves: the background pagination thread, which builds pages and
	/// dialogues beside the UI thread, is stopped before the first test and again after each test (a new,
	/// opened or closed project starts it again), since System.Drawing under Mono is not safe to use from
	/// two threads at once.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	internal sealed class NoBackgroundPaginationAttribute : Xunit.Sdk.BeforeAfterTestAttribute
	{
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void StopBackgroundPagination()
		{
			TalraBex.ViewController.ViewControllerManager.Instance.ShutDownWorkerThread();
		}

		public override void After(System.Reflection.MethodInfo methodUnderTest)
		{
			StopBackgroundPagination();
		}
	}

	public class StringCacheTests
	{
		[Fact]
		public void KnownTagIsLookedUpAndUnknownTagComesBackAsItself()
		{
			string text = StringCache.Instance["MessageBoxLicensingFailureText"];
			Assert.NotEqual("MessageBoxLicensingFailureText", text);
			Assert.NotEmpty(text);
			Assert.NotEqual("04260", StringCache.Instance[4260]);
			Assert.Equal("NoSuchTagAnywhere", StringCache.Instance["NoSuchTagAnywhere"]);
		}

		[Fact]
		public void TokensAreReplacedFromTheTableOrTheCustomItemNames()
		{
			StringCache cache = StringCache.Instance;
			NameValueCollection previous = cache.CustomItemNames;
			try
			{
				cache.CustomItemNames = new NameValueCollection();
				Assert.Equal("Action", cache["ActionTag"]);
				cache.CustomItemNames.Add("ACTION", "Task");
				Assert.Equal("Task", cache["ActionTag"]);
			}
			finally
			{
				cache.CustomItemNames = previous;
			}
		}

		[Fact]
		public void VCardImportFilterIsAcceptedByAFileDialogue()
		{
			using (System.Windows.Forms.OpenFileDialog dialogue = new System.Windows.Forms.OpenFileDialog())
			{
				dialogue.Filter = StringCache.Instance["DIALOGUE_EXTERNAL_VCARD_FILTER"];
				Assert.EndsWith("|*.vcf", dialogue.Filter);
			}
		}

		private static void AssertNoRawKeys(System.Windows.Forms.Control xiControl)
		{
			Assert.DoesNotContain("LStr_", xiControl.Text);
			Assert.DoesNotContain("%", xiControl.Text);
			foreach (System.Windows.Forms.Control lChild in xiControl.Controls)
			{
				AssertNoRawKeys(lChild);
			}
		}

		[Fact]
		public void ProjectWizardLabelsAreLookedUp()
		{
			using (TalraBex.Dialogues.ProjectWizards.ProjectWizard wizard = new TalraBex.Dialogues.ProjectWizards.ProjectWizard())
			{
				AssertNoRawKeys(wizard);
			}
		}
	}

	public class ConfigAndTraceTests
	{
		[Fact]
		public void ValueWrittenIsReadBackThroughTheRegistry()
		{
			Config.Instance.WriteString("TestValue", "Tests", "written", false);
			Config.Instance.ClearRegistryCache();
			Assert.Equal("written", Config.Instance.ReadString("TestValue", "Tests", "default", false));
			Assert.Equal("default", Config.Instance.ReadString("NeverWritten", "Tests", "default", false));
		}

		[Fact]
		public void TraceLineReachesItsFile()
		{
			string file = Path.Combine(Path.GetTempPath(), "TalraBexTraceTest.txt");
			File.Delete(file);
			Config.Instance.WriteString("TraceFile", "", file, false);
			Config.Instance.WriteInt("TraceLevel", "", (int)eTraceLevel.Error);
			try
			{
				Trace.Write(eTraceLevel.None, "");
				Trace.Close();
				Trace.Write(eTraceLevel.Error, "an error line");
				Trace.Write(eTraceLevel.Detailed, "a detailed line");
				Trace.Close();
				string text = File.ReadAllText(file);
				Assert.Contains("an error line", text);
				Assert.DoesNotContain("a detailed line", text);
			}
			finally
			{
				Config.Instance.WriteInt("TraceLevel", "", (int)eTraceLevel.None);
				Trace.Write(eTraceLevel.None, "");
				Trace.Close();
			}
		}
	}
}
