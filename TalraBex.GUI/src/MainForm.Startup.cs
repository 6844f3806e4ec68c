using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Infragistics.Win.UltraWinToolbars;

using TalraBex.Commands;
using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.ConfigLibrary;
using TalraBex.Controller;
using TalraBex.ControlLib.Events;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.GUI.Dialogues;
using TalraBex.GUI.Practices;
using TalraBex.GUI.UIControls;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using TalraBex.ViewController;
using Trace = TalraBex.Utils.Trace.Trace;

namespace TalraBex.GUI
{
	/// <summary>
	/// The main form's start-up pieces: the process-wide exception and exit handlers, the binding
	/// of the menu and toolbar tools to their handlers, the first activation (file from the
	/// command line, autosave recovery, landing page) and the handlers that keep the window's
	/// title, menus and tools in step with the application's state.
	/// </summary>
	public partial class MainForm : BaseForm
	{
		/// <summary>
		/// The background threads started by the form (the monitor loop).
		/// </summary>
		private ArrayList mMonitorThreads = new ArrayList();

		/// <summary>
		/// The page shown while no project is open; created on first use.
		/// </summary>
		private LandingPage mLandingPage;

		#region Process-wide handlers

		/// <summary>
		/// An exception not caught on the interface thread.
		/// </summary>
		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			HandleException(e.Exception);
		}

		/// <summary>
		/// An exception not caught on any other thread. It is reported on the interface thread
		/// when the main window is there to do it, and traced otherwise.
		/// </summary>
		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			Exception lException = e.ExceptionObject as Exception;
			Trace.Write(eTraceLevel.ERROR, "MainForm.CurrentDomain_UnhandledException: " + e.ExceptionObject);

			Form lMainForm = ApplicationStateManager.Instance.MainForm;
			if (lException != null && lMainForm != null && lMainForm.IsHandleCreated && !lMainForm.IsDisposed)
			{
				if (lMainForm.InvokeRequired)
				{
					lMainForm.Invoke(new ThreadExceptionEventHandler(Application_ThreadException),
						new object[] { lMainForm, new ThreadExceptionEventArgs(lException) });
				}
				else
				{
					HandleException(lException);
				}
			}
		}

		/// <summary>
		/// The process is ending normally: the autosave of this run is no longer needed (only a
		/// run that did not end leaves one to recover), the script still held in memory is
		/// written out, and the trace is closed.
		/// </summary>
		private static void CurrentDomain_ProcessExit(object sender, EventArgs e)
		{
			if (ApplicationStateManager.Instance.MainForm != null)
			{
				Interface.Instance.CleanAutoSave();
			}

			if (ScriptCommand.ScriptingEnabled)
			{
				lock (ScriptCommand.SyncRoot)
				{
					ScriptCommand.FlushList(ScriptCommand.Filename);
				}
			}

			Utils.Trace.Trace.Close();
		}

		/// <summary>
		/// Tells the user about an exception as its consequence asks: one already reported
		/// (invisible) is only traced, an informational one is shown in a message box, and any
		/// other is shown with the error report dialogue, from which the user may send it. A fatal
		/// one then ends the program.
		/// </summary>
		private static void HandleException(Exception xiException)
		{
			Trace.Write(eTraceLevel.ERROR, "MainForm.HandleException: " + xiException);

			TalraBexException lException = xiException as TalraBexException;
			if (lException == null)
			{
				lException = new TalraBexException(eExceptionSeverity.Critical, xiException.Message, xiException);
			}

			switch (lException.Consequence)
			{
				case eExceptionConsequence.Invisible:
					break;

				case eExceptionConsequence.Information:
					MessageBox.Show(lException.UIText, lException.UITitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
					break;

				default:
					// Abort means the report dialogue could not be shown; the user is still told.
					if (EmailErrorDialogue.Show(new EmailErrorDialogue.ErrorFile[0], lException, true) == DialogResult.Abort)
					{
						MessageBox.Show(lException.UIText, lException.UITitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					if (lException.Consequence == eExceptionConsequence.Fatal)
					{
						Application.Exit();
					}
					break;
			}
		}

		/// <summary>
		/// A data model limit (too many activity groups or events) reached by an edit.
		/// </summary>
		public static void ShowDataModelLimitException(DataModelLimitException xiException)
		{
			MessageBox.Show(xiException.UIText, xiException.UITitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		#endregion


		#region Wiring the tools

		/// <summary>
		/// Binds every tool of the form to the handler and the state its attributes name.
		/// </summary>
		private void WireUpControls()
		{
			WireUpControls(this);
		}

		/// <summary>
		/// For each field of xiOwner holding a tool: a [TargetEvent("X")] attribute binds the
		/// tool's click (or, for the font size box, its size change) to UIControlHandler's static
		/// method X; each [ApplicationState] rule is handed to the tool, and the tool follows the
		/// change event of that state item; each context attribute (view, timeline or action list
		/// mode, object type, format, legend item, recent file key) is stored on the tool under
		/// its lookup name for the handler to read. Finally the tool's enabled state is worked out
		/// from its rules.
		/// </summary>
		internal static void WireUpControls(object xiOwner)
		{
			Trace.Write(eTraceLevel.ENTRY, "Entry: MainForm.WireUpControls()");

			FieldInfo[] lFields = xiOwner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			foreach (FieldInfo lField in lFields)
			{
				ITalraBexUIControl lControl = lField.GetValue(xiOwner) as ITalraBexUIControl;
				if (lControl == null)
				{
					continue;
				}

				foreach (object lAttribute in lField.GetCustomAttributes(false))
				{
					if (lAttribute is TargetEventAttribute)
					{
						BindTargetEvent(lControl, ((TargetEventAttribute)lAttribute).EventName);
					}
					else if (lAttribute is ApplicationStateAttribute)
					{
						BindApplicationState(lControl, (ApplicationStateAttribute)lAttribute);
					}
					else if (lAttribute is ContextViewAttribute)
					{
						lControl.StoreAttributeValue(ContextViewAttribute.LookupName, ((ContextViewAttribute)lAttribute).ViewType);
					}
					else if (lAttribute is ContextTimelineViewModeAttribute)
					{
						lControl.StoreAttributeValue(ContextTimelineViewModeAttribute.LookupName, ((ContextTimelineViewModeAttribute)lAttribute).ViewMode);
					}
					else if (lAttribute is ContextActionListOverTimeViewModeAttribute)
					{
						lControl.StoreAttributeValue(ContextActionListOverTimeViewModeAttribute.LookupName, ((ContextActionListOverTimeViewModeAttribute)lAttribute).ViewMode);
					}
					else if (lAttribute is ContextObjectTypeAttribute)
					{
						lControl.StoreAttributeValue(ContextObjectTypeAttribute.LookupName, ((ContextObjectTypeAttribute)lAttribute).ObjectType);
					}
					else if (lAttribute is ContextFormatAttribute)
					{
						lControl.StoreAttributeValue(ContextFormatAttribute.LookupName, ((ContextFormatAttribute)lAttribute).FormatMode);
					}
					else if (lAttribute is ContextLegendItemAttribute)
					{
						lControl.StoreAttributeValue(ContextLegendItemAttribute.LookupName, ((ContextLegendItemAttribute)lAttribute).LegendLabelIndex);
					}
					else if (lAttribute is ContextRegistryKeyAttribute)
					{
						lControl.StoreAttributeValue(ContextRegistryKeyAttribute.LookupNameCategory, ((ContextRegistryKeyAttribute)lAttribute).Category);
						lControl.StoreAttributeValue(ContextRegistryKeyAttribute.LookupNameKey, ((ContextRegistryKeyAttribute)lAttribute).Key);
					}
				}

				lControl.ApplicationStateChanged(xiOwner, EventArgs.Empty);
			}

			Trace.Write(eTraceLevel.ENTRY, "Exit : MainForm.WireUpControls()");
		}

		/// <summary>
		/// Binds the tool to UIControlHandler's static handler of that name. A name with no
		/// handler leaves the tool unbound.
		/// </summary>
		private static void BindTargetEvent(ITalraBexUIControl xiControl, string xiEventName)
		{
			MethodInfo lMethod = typeof(UIControlHandler).GetMethod(xiEventName, BindingFlags.Public | BindingFlags.Static,
				null, new Type[] { typeof(object), typeof(EventArgs) }, null);
			if (lMethod == null)
			{
				Trace.Write(eTraceLevel.ERROR, "MainForm.WireUpControls: UIControlHandler has no handler " + xiEventName);
				return;
			}

			EventHandler lHandler = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), lMethod);
			if (xiControl is TalraBexButtonTool)
			{
				((TalraBexButtonTool)xiControl).OnClick += lHandler;
			}
			else if (xiControl is TalraBexStateButton)
			{
				((TalraBexStateButton)xiControl).OnClick += lHandler;
			}
			else if (xiControl is TalraBexPopupColourPicker)
			{
				((TalraBexPopupColourPicker)xiControl).OnClick += lHandler;
			}
			else if (xiControl is TalraBexFontSizeTool)
			{
				((TalraBexFontSizeTool)xiControl).FontSizeChanged += lHandler;
			}
		}

		/// <summary>
		/// Hands the rule to the tool against the state manager's property for that state item,
		/// and makes the tool recheck its rules whenever the item's change event is raised.
		/// </summary>
		private static void BindApplicationState(ITalraBexUIControl xiControl, ApplicationStateAttribute xiRule)
		{
			foreach (PropertyInfo lProperty in typeof(ApplicationStateManager).GetProperties())
			{
				foreach (ApplicationItemAttribute lItem in lProperty.GetCustomAttributes(typeof(ApplicationItemAttribute), false))
				{
					if (lItem.Item == xiRule.Item)
					{
						xiControl.StoreApplicationStateValue(lProperty, xiRule.Values, xiRule.Operator);
					}
				}
			}

			foreach (EventInfo lEvent in typeof(ApplicationStateManager).GetEvents())
			{
				foreach (ApplicationItemAttribute lItem in lEvent.GetCustomAttributes(typeof(ApplicationItemAttribute), false))
				{
					if (lItem.Item == xiRule.Item)
					{
						lEvent.AddEventHandler(ApplicationStateManager.Instance, new EventHandler(xiControl.ApplicationStateChanged));
					}
				}
			}
		}

		#endregion

		#region First activation

		/// <summary>
		/// Runs once, on the form's first paint: the splash screen is told to close, an
		/// autosaved file left by an earlier run is offered for recovery, and otherwise the file
		/// named on the command line is opened, or the landing page is shown.
		/// </summary>
		private void DoActivate()
		{
			Trace.Write(eTraceLevel.ENTRY, "Entry: MainForm.DoActivate()");

			SplashScreen.CloseForm();

			if (!RecoverAutoSave())
			{
				if (FileToLoad != null && FileToLoad != "")
				{
					try
					{
						UIControlHandler.LoadFile(FileToLoad);
					}
					catch (TalraBexHandledException)
					{
						// The load has already told the user why it failed.
					}
				}

				if (mShowLandingPage || !ApplicationStateManager.Instance.ProjectLoaded)
				{
					ShowLandingPage();
				}
			}

			Trace.Write(eTraceLevel.ENTRY, "Exit : MainForm.DoActivate()");
		}

		/// <summary>
		/// Looks for an autosave that an earlier run left behind (one listed in the settings
		/// whose process is no longer running) and asks whether to open it. Answering yes opens
		/// it under the name of the file it was saved from; no deletes it. Returns true when a
		/// recovered file was opened.
		/// </summary>
		private bool RecoverAutoSave()
		{
			foreach (string lAutoSave in Config.Instance.AutoSaveFiles.ToArray())
			{
				if (!File.Exists(lAutoSave))
				{
					Config.Instance.RemoveAutoSaveFileFromRegistry(lAutoSave);
					continue;
				}

				if (AutoSaveOwnerRunning(lAutoSave))
				{
					continue;
				}

				DialogResult lAnswer = MessageBox.Show(string.Format(StringCache.Instance["LoadAutosave"], lAutoSave),
					StringCache.Instance["LoadAutosaveTitle"], MessageBoxButtons.YesNo, MessageBoxIcon.Question);

				if (lAnswer == DialogResult.Yes)
				{
					try
					{
						Interface.Instance.LoadingAutoSave = true;
						UIControlHandler.LoadFile(lAutoSave);
						Config.Instance.RemoveAutoSaveFileFromRegistry(lAutoSave);
						return ApplicationStateManager.Instance.ProjectLoaded;
					}
					catch (TalraBexHandledException)
					{
						Interface.Instance.LoadingAutoSave = false;
						MessageBox.Show(StringCache.Instance["LoadAutosaveFailed"], StringCache.Instance["LoadAutosaveFailedTitle"]);
					}
				}
				else
				{
					try
					{
						File.Delete(lAutoSave);
					}
					catch (IOException)
					{
					}
					catch (UnauthorizedAccessException)
					{
					}
					Config.Instance.RemoveAutoSaveFileFromRegistry(lAutoSave);
				}
			}

			return false;
		}

		/// <summary>
		/// An autosave is named "~&lt;process id&gt;~name" or "~&lt;process id&gt;_time"; it belongs
		/// to a running instance while a process of that id is this program.
		/// </summary>
		private static bool AutoSaveOwnerRunning(string xiAutoSave)
		{
			string lName = Path.GetFileName(xiAutoSave);
			int lEnd = 1;
			while (lEnd < lName.Length && char.IsDigit(lName[lEnd]))
			{
				lEnd++;
			}

			int lProcessId;
			if (lName.Length == 0 || lName[0] != '~' || !int.TryParse(lName.Substring(1, lEnd - 1), out lProcessId))
			{
				return false;
			}

			try
			{
				Process lProcess = Process.GetProcessById(lProcessId);
				return lProcess.ProcessName == Process.GetCurrentProcess().ProcessName;
			}
			catch (ArgumentException)
			{
				return false;
			}
			catch (InvalidOperationException)
			{
				return false;
			}
		}

		/// <summary>
		/// Shows the landing page over the views, filled with the ways to begin: new project,
		/// new project wizard, open, and the recent files.
		/// </summary>
		private void ShowLandingPage()
		{
			if (mLandingPage == null)
			{
				mLandingPage = new LandingPage();
				usrDataScreen.Controls.Add(mLandingPage);
			}

			mLandingPage.ClearEntries();
			mLandingPage.AddEntry(StringCache.Instance["LandingPageNewFileMain"], StringCache.Instance["LandingPageNewFileExtra"],
				new EventHandler(UIControlHandler.NewFile), usrButtonToolNew);
			mLandingPage.AddEntry(StringCache.Instance["MenuFileNewWizardText"], "",
				new EventHandler(UIControlHandler.NewFileWizard), usrButtonToolNewWizard);
			mLandingPage.AddEntry(StringCache.Instance["LandingPageOpenFileMain"], StringCache.Instance["LandingPageOpenFileExtra"],
				new EventHandler(UIControlHandler.OpenFile), usrButtonToolOpen);

			TalraBexButtonTool[] lRecentFiles = new TalraBexButtonTool[] { usrButtonToolRecentFile1, usrButtonToolRecentFile2, usrButtonToolRecentFile3, usrButtonToolRecentFile4 };
			string[] lRecentKeys = new string[] { Config.RECENT_FILE_ENTRY_1, Config.RECENT_FILE_ENTRY_2, Config.RECENT_FILE_ENTRY_3, Config.RECENT_FILE_ENTRY_4 };
			for (int i = 0; i < lRecentFiles.Length; i++)
			{
				string lFile = Config.Instance.ReadString(lRecentKeys[i], Config.VALUE_ENTRY, "", false);
				if (lFile != "")
				{
					string lMain = (i == 0) ? StringCache.Instance["LandingPageOpenLastMain"] : Path.GetFileName(lFile);
					mLandingPage.AddEntry(lMain, lFile, new EventHandler(UIControlHandler.LoadRecentFile), lRecentFiles[i]);
				}
			}

			mLandingPage.Visible = true;
			mLandingPage.BringToFront();
		}

		private void HideLandingPage()
		{
			if (mLandingPage != null)
			{
				mLandingPage.Visible = false;
			}
		}

		#endregion

		#region Clipboard

		/// <summary>
		/// Joins the window to the chain of clipboard viewers, so that it hears when the
		/// clipboard changes (see WndProc). Where there is no such chain, the clipboard state is
		/// only read when the form asks for it.
		/// </summary>
		private void RegisterClipboard()
		{
			try
			{
				mClipboardViewerNext = TalraBexClipboard.SetClipboardViewer(this.Handle);
			}
			catch (DllNotFoundException)
			{
				Trace.Write(eTraceLevel.ERROR, "MainForm.RegisterClipboard: no clipboard viewer chain");
			}
			catch (EntryPointNotFoundException)
			{
				Trace.Write(eTraceLevel.ERROR, "MainForm.RegisterClipboard: no clipboard viewer chain");
			}
		}

		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				case (int)TalraBexClipboard.Msgs.WM_DRAWCLIPBOARD:
					TalraBexClipboard.Instance.ClipboardChanged();
					if (mClipboardViewerNext != IntPtr.Zero)
					{
						TalraBexClipboard.SendMessage(mClipboardViewerNext, m.Msg, m.WParam, m.LParam);
					}
					break;

				case (int)TalraBexClipboard.Msgs.WM_CHANGECBCHAIN:
					// The window after this one is leaving: link past it. Otherwise pass the
					// message along the chain.
					if (m.WParam == mClipboardViewerNext)
					{
						mClipboardViewerNext = m.LParam;
					}
					else if (mClipboardViewerNext != IntPtr.Zero)
					{
						TalraBexClipboard.SendMessage(mClipboardViewerNext, m.Msg, m.WParam, m.LParam);
					}
					break;

				default:
					base.WndProc(ref m);
					break;
			}
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			if (mClipboardViewerNext != IntPtr.Zero)
			{
				try
				{
					TalraBexClipboard.ChangeClipboardChain(this.Handle, mClipboardViewerNext);
				}
				catch (DllNotFoundException)
				{
				}
				catch (EntryPointNotFoundException)
				{
				}
				mClipboardViewerNext = IntPtr.Zero;
			}
			base.OnHandleDestroyed(e);
		}

		#endregion

		#region Handlers

		private void MainForm_OnHelpRequested(object sender, HelpEventArgs hlpevent)
		{
			OnHelpRequested(sender, EventArgs.Empty);
			hlpevent.Handled = true;
		}

		/// <summary>
		/// Opens the help page of the active view (the overview page when no view is open) in the
		/// help viewer. The viewer's process is remembered, so that it closes with the program,
		/// and a new request replaces it.
		/// </summary>
		private void OnHelpRequested(object sender, EventArgs e)
		{
			string lHelpString;
			if (ViewControllerManager.Instance.ActiveViewController != null)
			{
				lHelpString = ViewControllerManager.Instance.ActiveViewController.GetHelpString();
			}
			else
			{
				lHelpString = "pplanningboard.chm::/" + TalraBex.Constants.HelpStrings.OVERVIEW_HELP_STRING;
			}

			if (mHHProcID != int.MinValue)
			{
				try
				{
					Process.GetProcessById(mHHProcID).Kill();
				}
				catch (ArgumentException)
				{
				}
				catch (InvalidOperationException)
				{
				}
				mHHProcID = int.MinValue;
			}

			try
			{
				Process lViewer = Process.Start("hh.exe", Path.Combine(Application.StartupPath, lHelpString));
				if (lViewer != null)
				{
					mHHProcID = lViewer.Id;
				}
			}
			catch (System.ComponentModel.Win32Exception)
			{
				Trace.Write(eTraceLevel.ERROR, "MainForm.OnHelpRequested: no help viewer for " + lHelpString);
			}
		}

		/// <summary>
		/// The selection (or its font) has changed: the font size box and the bold, italic and
		/// underline buttons show the font of the first selected item.
		/// </summary>
		private void OnCurrentSelectionChanged(object sender, EventArgs e)
		{
			if (ViewControllerManager.Instance.ActiveViewController == null)
			{
				return;
			}

			IProjectDataObjectBaseRO[] lSelected = ViewControllerManager.Instance.ActiveViewController.CurrentSelection(false);
			if (lSelected == null || lSelected.Length == 0 || !(lSelected[0] is IBulletRO))
			{
				return;
			}

			Font lFont = ((IBulletRO)lSelected[0]).Font;
			if (lFont != null)
			{
				usrFontSize.Text = ((int)Math.Round(lFont.SizeInPoints)).ToString();
				usrStateButtonBold.SetChecked(lFont.Bold);
				usrStateButtonItalics.SetChecked(lFont.Italic);
				usrStateButtonUnderline.SetChecked(lFont.Underline);
			}
		}

		/// <summary>
		/// A drag from the palette starts adding that kind of item, as a double-click does; the
		/// item is placed where the user then clicks on the page.
		/// </summary>
		private void ObjectPalette_OnPaletteDragDrop(object sender, PaletteDragDropEventArgs e)
		{
			ObjectPalette_OnPaletteDoubleClick(sender, new PaletteDoubleClickEventArgs(e.PaletteItemType));
		}

		/// <summary>
		/// The window became active again: the clipboard may have changed meanwhile.
		/// </summary>
		private void MainForm_Activated(object sender, EventArgs e)
		{
			ApplicationStateManager.Instance.RefreshClipboardDataTypes();
			ApplicationStateManager.Instance.RefreshClipboardView();
		}

		private void ASM_OnCurrentFileNameChanged(object sender, EventArgs e)
		{
			SetFormTitleText(true);
		}

		/// <summary>
		/// The undo or redo stack or the unsaved-changes state changed: the title's dirty mark
		/// follows it.
		/// </summary>
		private void ASM_OnFileDirtyChanged(object sender, EventArgs e)
		{
			SetFormTitleText(false);
		}

		/// <summary>
		/// A project was created or opened: the landing page gives way to the views, the state
		/// and the title take the project's file.
		/// </summary>
		private void OnProjectLoad(object sender, EventArgs e)
		{
			HideLandingPage();
			ApplicationStateManager.Instance.ProjectLoaded = true;
			ApplicationStateManager.Instance.CurrentFileName = Interface.Instance.CurrentFilePath == null ? "" : Interface.Instance.CurrentFilePath;
			SetFormTitleText(true);
			SetUpToolbarText();
		}

		/// <summary>
		/// The project was closed: the landing page comes back.
		/// </summary>
		private void OnProjectClosed(object sender, EventArgs e)
		{
			ApplicationStateManager.Instance.ProjectLoaded = false;
			ApplicationStateManager.Instance.CurrentFileName = "";
			SetFormTitleText(true);
			ShowLandingPage();
		}

		private void DataScreen_OnNameTokensChanged(object sender, EventArgs e)
		{
			// The menu texts carry the item names, which have just changed.
			SetUpToolbarText();
		}

		private void DataScreen_OnAGLegendChanged(object sender, EventArgs e)
		{
			UpdateColourMenuItemText();
			UpdateColourMenuItemColours();
		}

		/// <summary>
		/// Autosaves the open project when it has unsaved changes and autosave is on.
		/// </summary>
		private void timAutoSaveTimer_tick(object sender, EventArgs e)
		{
			if (Config.Instance.AutoSaveEnabled && ApplicationStateManager.Instance.ProjectLoaded
				&& CommandManager.Instance.ChangesMadeSinceSave())
			{
				Interface.Instance.Autosave();
			}
		}

		/// <summary>
		/// Before the File menu opens: each recent-file item shows its file, and is hidden when
		/// its slot is empty.
		/// </summary>
		private void usrMenuFile_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
		{
			string[] lRecentKeys = new string[] { Config.RECENT_FILE_ENTRY_1, Config.RECENT_FILE_ENTRY_2, Config.RECENT_FILE_ENTRY_3, Config.RECENT_FILE_ENTRY_4 };
			for (int i = 0; i < mRecentFileMenuItems.Length; i++)
			{
				string lFile = Config.Instance.ReadString(lRecentKeys[i], Config.VALUE_ENTRY, "", false);
				ToolBase lTool = usrToolbarManager.Tools[mRecentFileMenuItems[i].Key];
				lTool.SharedProps.Visible = (lFile != "");
				lTool.SharedProps.Caption = (i + 1).ToString() + " " + CompactPath(lFile, 50);
			}
		}

		/// <summary>
		/// Shortens a path to at most xiLength characters by leaving out its middle, as
		/// PathCompactPathEx does; the path is returned whole where that call is not there.
		/// </summary>
		private static string CompactPath(string xiPath, int xiLength)
		{
			try
			{
				StringBuilder lResult = new StringBuilder(xiLength + 1);
				if (PathCompactPathEx(lResult, xiPath, xiLength + 1, 0))
				{
					return lResult.ToString();
				}
			}
			catch (DllNotFoundException)
			{
			}
			catch (EntryPointNotFoundException)
			{
			}
			return xiPath;
		}

		/// <summary>
		/// Before the Window menu opens: one item per running copy of the program (up to nine),
		/// each holding its window's handle for ChangeActiveWindow; the copy running here is
		/// checked.
		/// </summary>
		private void usrMenuWindow_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
		{
			TalraBexProcessInfo[] lProcesses = WindowMenuHelper.GetActiveProcesses();
			for (int i = 0; i < mWindowMenuItems.Length; i++)
			{
				ToolBase lTool = usrToolbarManager.Tools[mWindowMenuItems[i].Key];
				if (i < lProcesses.Length)
				{
					string lName = lProcesses[i].FileName == "" ? StringCache.Instance.GetString("ApplicationTitle") : lProcesses[i].FileName;
					lTool.SharedProps.Caption = (i + 1).ToString() + " " + lName + (lProcesses[i].Current ? " *" : "");
					lTool.SharedProps.Tag = lProcesses[i].WindowHandle;
					lTool.SharedProps.Visible = true;
				}
				else
				{
					lTool.SharedProps.Visible = false;
				}
			}
			usrButtonToolMoreWindows.SharedProps.Visible = lProcesses.Length > mWindowMenuItems.Length;
		}

		/// <summary>
		/// The eight colour items of the context menu show the eight legend colours.
		/// </summary>
		private void UpdateColourMenuItemColours()
		{
			TalraBexButtonTool[] lOptions = ColourMenuItems();
			for (int i = 0; i < lOptions.Length; i++)
			{
				if (lOptions[i] != null)
				{
					lOptions[i].SharedProps.AppearancesSmall.Appearance = ContextMenuColourAppearance(CustomSettings.Colours.AGLegendColour(i + 1));
				}
			}
		}

		/// <summary>
		/// The eight colour items of the context menu take the timeline legend's labels, where
		/// the legend has them.
		/// </summary>
		private void UpdateColourMenuItemText()
		{
			ViewControllerBase lTimeline = ViewControllerManager.Instance.GetViewController(eViewType.Timeline);
			TimelineControlState lState = lTimeline == null ? null : lTimeline.GetBodyControlState() as TimelineControlState;
			if (lState == null || lState.LegendData == null)
			{
				return;
			}

			TalraBexButtonTool[] lOptions = ColourMenuItems();
			for (int i = 0; i < lOptions.Length; i++)
			{
				string lLabel = lState.LegendData.GetLegendLabel(i + 1);
				if (lOptions[i] != null && lLabel != null && lLabel != "")
				{
					lOptions[i].SharedProps.Caption = lLabel;
				}
			}
		}

		private TalraBexButtonTool[] ColourMenuItems()
		{
			return new TalraBexButtonTool[] {
				usrMenuContextColourAGOption1, usrMenuContextColourAGOption2, usrMenuContextColourAGOption3, usrMenuContextColourAGOption4,
				usrMenuContextColourAGOption5, usrMenuContextColourAGOption6, usrMenuContextColourAGOption7, usrMenuContextColourAGOption8 };
		}

		/// <summary>
		/// The tool keys and the string table keys of their menu texts.
		/// </summary>
		private static readonly string[,] mToolTextKeys = new string[,] {
			{ "FileMenu", "MenuFileText" }, { "New", "MenuFileNewText" }, { "NewWizard", "MenuFileNewWizardText" },
			{ "Open  ", "MenuFileOpenText" }, { "FileClose", "MenuFileCloseText" }, { "Save", "MenuFileSaveText" },
			{ "FileSaveAs", "MenuFileSaveAsText" }, { "PrintPreview", "MenuFilePrintPreviewText" }, { "Print", "MenuFilePrintText" },
			{ "PrintAdvanced", "MenuFilePrintAdvancedText" }, { "FileExport", "MenuFileExportText" }, { "Send", "MenuFileSendText" },
			{ "SendTalraBex", "MenuFileSendTalraBexText" }, { "SendExport", "MenuFileSendExportText" }, { "FileExit", "MenuFileExitText" },
			{ "ImportFromAddressBook", "MenuConfigurationImportFromAddressBookText" }, { "ExportToOutlook", "MenuConfigurationOutlookExportText" },
			{ "ConfigurationExportCSV", "MenuConfigurationExportCSVText" },
			{ "EditMenu", "MenuEditText" }, { "Undo", "MenuEditUndoText" }, { "Redo", "MenuEditRedoText" }, { "Cut", "MenuEditCutText" },
			{ "Copy", "MenuEditCopyText" }, { "CopyBullets", "MenuEditCopyBulletsText" }, { "Paste", "MenuEditPasteText" },
			{ "EditFind", "MenuEditFindText" }, { "EditReplace", "MenuEditReplaceText" }, { "EditDelete", "MenuEditDeleteText" },
			{ "PreviousView", "MenuEditPreviousView" }, { "NextView", "MenuEditNextView" }, { "ConfigurationToolbars", "MenuViewToolbarsText" },
			{ "ConfigurationToolbarStandard", "ToolbarStandard" }, { "ConfigurationToolbarFormatting", "ToolbarFormatting" },
			{ "ConfigurationToolbarBullets", "ToolbarBullets" }, { "ConfigurationToolbarTimeline", "ToolbarManagement" },
			{ "GoToMenu", "MenuGoToText" }, { "GoToProjectDirection", "MenuGoToProjectDirectionText" }, { "GoToTimeline", "MenuGoToTimelineText" },
			{ "TimelineStandard", "MenuGoToTimelineStandardText" }, { "InterlacedMeetings", "MenuGoToTimelineInterlacedMeetingsText" },
			{ "InterlacedMilestones", "MenuGoToTimelineInterlacedMilestonesText" }, { "InterlacedMeetingsMilestones", "MenuGoToTimelineInterlacedMeetingsMilestonesText" },
			{ "InterlacedOutputs", "MenuGoToTimelineInterlacedOutputsText" }, { "InterlacedSuccessMetrics", "MenuGoToTimelineInterlacedSuccessMetricsText" },
			{ "InterlacedBudget", "MenuGoToTimelineInterlacedBudgetText" }, { "InterlacedDeliverables", "MenuGoToTimelineInterlacedDeliverablesText" },
			{ "InterlacedKeyIssues", "MenuGoToTimelineInterlacedKeyIssuesText" }, { "GoToTimelineReview", "MenuGoToTimelineReviewText" },
			{ "GoToActivityGroupDetail", "MenuGoToActivityGroupDetailText" }, { "GoToActivityGroupSummary", "MenuGoToActivityGroupSummaryText" },
			{ "GoToActionList", "MenuGoToActionListText" }, { "GoToALOT", "MenuGoToActionListOverTimeText" }, { "GoToContactList", "MenuGoToContactListText" },
			{ "GoToTeamAvailability", "MenuGoToTeamAvailabilityText" }, { "GoToWorkloadAnalysis", "MenuGoToWorkloadAnalysisText" },
			{ "GoToPOC", "MenuGoToProjectOrganisationText" }, { "GoToResponsibilities", "MenuGoToResponsibilitiesText" },
			{ "GoToRiskAnalysis", "MenuGoToRiskAnalysisText" }, { "GoToIssueLog", "MenuGoToIssueLogText" }, { "GoToTitlePage", "MenuGoToTitlePageText" },
			{ "GoToNetworkDiagram", "MenuGoToNetworkDiagramText" },
			{ "ActionListOneWeek", "ToolbarActionList1WeekText" }, { "ActionListSevenDayWeek", "ToolbarActionList7DayWeekText" },
			{ "ActionListFourWeeks", "ToolbarActionList4WeekText" },
			{ "InsertMenu", "MenuInsertText" }, { "InsertActivityGroup", "MenuInsertActivityGroupText" }, { "InsertMeeting", "MenuInsertMeetingText" },
			{ "InsertMilestone", "MenuInsertMilestoneText" }, { "InsertAction", "MenuInsertActionText" }, { "InsertContact", "MenuInsertContactText" },
			{ "InsertIssue", "MenuInsertIssueText" }, { "InsertRisk", "MenuInsertRiskText" }, { "InsertDependencyConnector", "MenuInsertDependencyText" },
			{ "ConfigurationMenu", "MenuConfigurationText" }, { "ConfigurationPageHeader", "MenuConfigurationPageHeaderText" },
			{ "ConfigurationPageBody", "MenuConfigurationPageBodyText" }, { "ConfigurationFormatText", "MenuConfigurationFormatText" },
			{ "ConfigurationSort", "MenuConfigurationSortText" }, { "ConfigurationGridSort", "MenuConfigurationGridSortText" },
			{ "ConfigurationApplyUDSO", "MenuConfigurationSortApplyUDSOText" }, { "ConfigurationSaveUDSO", "MenuConfigurationSortSaveUDSOText" },
			{ "ConfigurationMove", "MenuConfigurationSortMoveItemText" },
			{ "ConfigurationToTop", "MenuConfigurationSortMoveItemToTopText" }, { "ConfigurationMoveUp", "MenuConfigurationSortMoveItemUpText" },
			{ "ConfigurationMoveDown", "MenuConfigurationSortMoveItemDownText" }, { "ConfigurationToBottom", "MenuConfigurationSortMoveItemToBottomText" },
			{ "ConfigurationHide", "MenuConfigurationHideText" }, { "ConfigurationUnhide", "MenuConfigurationUnhideText" },
			{ "ConfigurationMergeAGs", "MenuConfigurationMergeText" }, { "FilterDialogue", "MenuConfigurationFilterText" },
			{ "ReportingMenu", "MenuReportingText" }, { "ReportingNew", "MenuReportingNewText" }, { "ReportingOpen", "MenuReportingOpenText" },
			{ "ReportingSave", "MenuReportingSaveText" }, { "ReportingDelete", "MenuReportingDeleteText" }, { "ReportingFinalise", "MenuReportingFinaliseText" },
			{ "ReportingEditFinalised", "MenuReportingEditFinalisedText" }, { "ReportingTimelineReview", "MenuReportingReviewText" },
			{ "ReportingSetBaselineMenu", "MenuEditSetBaselineMenuText" }, { "ReportingSetBaseline", "MenuEditSetBaselineText" },
			{ "ReportingSetBaselineUnassigned", "MenuEditSetBaselineUnassignedText" }, { "ReportingSetBaselineSelected", "MenuEditSetBaselineSelectedText" },
			{ "MeetingsMenu", "MenuMeetingText" }, { "MeetingsNewAgenda", "MenuMeetingNewAgendaText" }, { "MeetingsOpenAgenda", "MenuMeetingOpenAgendaText" },
			{ "MeetingsAgendaTemplate", "MenuMeetingStandardAgendaText" }, { "MeetingsNewMinutes", "MenuMeetingNewMinutesText" },
			{ "MeethingsOpenMinutes", "MenuMeetingOpenMinutesText" },
			{ "ToolsMenu", "MenuToolsText" }, { "ToolsOptions", "MenuToolsOptionsText" },
			{ "WindowMenu", "MenuWindowText" }, { "MoreWindows", "MenuWindowMoreWindowsText" },
			{ "HelpMenu", "MenuHelpText" }, { "HelpContents", "MenuHelpContentsText" }, { "HelpReportError", "MenuHelpReportErrorText" },
			{ "HelpCheckForUpdates", "MenuHelpCheckForUpdatesText" }, { "HelpAbout", "MenuHelpAboutText" },
			{ "HelpTransferActivation", "MenuHelpTransferActivationText" }, { "HelpPrivacyPolicy", "MenuHelpPrivacyPolicyText" },
			{ "HelpLicenseAgreement", "MenuHelpLicenseAgreementText" },
			{ "ContextMenuColourActivityGroup", "MenuContextColourText" }, { "ContextMenuAgendaAndMinutes", "MenuContextAgendaAndMinutesText" },
			{ "ContextMenuAddTimelineRow", "MenuContextAddTimelineRowText" }, { "ContextMenuDeleteTimelineRow", "MenuContextDeleteTimelineRowText" },
			{ "ContextMenuChangeBaselineDates", "MenuContextChangeBaselineDatesText" }, { "ContextMenuChangeObjectType", "MenuContextChangeObjectTypeText" },
			{ "ContextMenuClearBulletBoxIndentifier", "MenuContextClearBulletBoxText" }, { "ContextMenuFormatBulletBoxIdentifier", "MenuContextFormatBulletBoxText" },
			{ "ContextMenuFormatTimescale", "MenuContextFormatTimescaleText" }, { "ContextMenuGoToContactIdentifier", "MenuContextGoToContactText" },
			{ "ContextMenuCreateAgenda", "MenuContextCreateAgendaText" }, { "ContextMenuOpenAgenda", "MenuContextOpenAgendaText" },
			{ "ContextMenuNewMinutes", "MenuContextNewMinutesText" }, { "ContextMenuViewMinutes", "MenuContextViewMinutesText" },
			{ "ContextMenuOutlookExportIdentifier", "MenuContextOutlookExportText" },
			{ "ContextMenuStatusReportEditAGIdentifier", "MenuContextReportEditAGsText" }, { "ContextMenuStatusReportEditDatesIdentifier", "MenuContextReportEditDatesText" },
			{ "ContextMenuStatusReportEditEventsIdentifier", "MenuContextReportEditMilestonesText" }, { "ContextMenuStatusReportEditReportIdentifier", "MenuContextReportEditReportText" },
			{ "ContextMenuStatusReportFinaliseReportIdentifier", "MenuContextReportFinaliseReportText" }, { "ContextMenuStatusReportSaveAsDraftIdentifier", "MenuContextReportSaveAsDraftText" },
			{ "ContextMenuCut", "MenuEditCutText" }, { "ContextMenuCopy", "MenuEditCopyText" }, { "ContextMenuCopyBullets", "MenuEditCopyBulletsText" },
			{ "ContextMenuPaste", "MenuEditPasteText" }, { "ContextMenuDelete", "MenuEditDeleteText" }, { "ContextMenuAddSubMenu", "MenuInsertText" },
			{ "ContextMenuAddMeeting", "MenuInsertMeetingText" }, { "ContextMenuAddMilestone", "MenuInsertMilestoneText" }, { "ContextMenuAddActivityGroup", "MenuInsertActivityGroupText" },
			{ "ContextMenuAddAction", "MenuInsertActionText" }, { "ContextMenuAddContact", "MenuInsertContactText" }, { "ContextMenuAddIssue", "MenuInsertIssueText" },
			{ "ContextMenuAddActionPoint", "MenuInsertActionPointText" }, { "ContextMenuHide", "MenuConfigurationHideText" }, { "ContextMenuUnhide", "MenuConfigurationUnhideText" },
			{ "ContextMenuSort", "MenuConfigurationSortText" }, { "ContextMenuSortDialogue", "MenuConfigurationGridSortText" },
			{ "ContextMenuSaveUDSO", "MenuConfigurationSortSaveUDSOText" }, { "ContextMenuApplyUDSO", "MenuConfigurationSortApplyUDSOText" },
			{ "ContextMenuMoveItem", "MenuConfigurationSortMoveItemText" }, { "ContextMenuMoveItemToTop", "MenuConfigurationSortMoveItemToTopText" },
			{ "ContextMenuMoveItemUp", "MenuConfigurationSortMoveItemUpText" }, { "ContextMenuMoveItemDown", "MenuConfigurationSortMoveItemDownText" },
			{ "ContextMenuMoveItemToBottom", "MenuConfigurationSortMoveItemToBottomText" }, { "ContextMenuFormatDialogue", "MenuContextFormatControlText" },
			{ "ContextMenuFormatBodyDialogue", "MenuContextFormatPageBodyText" }, { "ContextMenuFormatHeaderDialogue", "MenuContextFormatPageHeaderText" },
			{ "ContextMenuChangeAGStatusPerformance", "MenuContextChangeStatusPerformanceText" }, { "ContextMenuChangeAGDates", "MenuContextChangeDatesText" },
			{ "ContextMenuChangeEventDates", "MenuContextChangeDateText" }, { "ContextMenuEditItemIdentifier", "MenuContextEditText" },
			{ "ContextMenuFormatTextIdentifier", "MenuConfigurationFormatText" }, { "ContextMenuFormatBulletTextIdentifier", "MenuConfigurationFormatBulletText" },
			{ "ContextMenuGoToAGDIdentifier", "MenuContextGoToAGDEditText" }, { "ContextMenuOutlookExportAGIdentifier", "MenuConfigurationOutlookExportText" },
			{ "ContextMenuOutlookExportStartDateIndentifier", "MenuConfigurationOutlookExportStartText" }, { "ContextMenuOutlookExportEndDateIdentifier", "MenuConfigurationOutlookExportEndText" },
			{ "ContextMenuOutlookExportBothDatesIdentifier", "MenuConfigurationOutlookExportBothText" }, { "ContextMenuOutlookImportAddressesIdentifier", "MenuConfigurationImportFromAddressBookText" },
			{ "ContextMenuMergeAGsIdentifier", "MenuConfigurationMergeText" }, { "ContextMenuPrintIdentifier", "MenuConfigurationPrintText" },
			{ "ContextMenuExportSubMenuIdentifier", "MenuConfigurationExportSubMenuText" }, { "ContextMenuExportIdentifier", "MenuConfigurationExportText" },
			{ "ContextMenuSendExportIdentifier", "MenuConfigurationSendExportText" }, { "ContextMenuExportCSVIdentifier", "MenuConfigurationExportCSVText" }
		};

		/// <summary>
		/// The tool keys and the string table keys of their tooltips.
		/// </summary>
		private static readonly string[,] mToolTipKeys = new string[,] {
			{ "New", "MenuFileNewToolTip" }, { "NewWizard", "MenuFileNewWizardToolTip" }, { "Open  ", "MenuFileOpenToolTip" },
			{ "Save", "MenuFileSaveToolTip" }, { "Print", "MenuFilePrintToolTip" }, { "PrintPreview", "MenuFilePrintPreviewToolTip" }
		};

		/// <summary>
		/// Gives the menu items and toolbar buttons their texts and tooltips from the string
		/// table, so that they follow the language and the custom item names.
		/// </summary>
		private void SetUpToolbarText()
		{
			for (int i = 0; i < mToolTextKeys.GetLength(0); i++)
			{
				if (usrToolbarManager.Tools.Exists(mToolTextKeys[i, 0]))
				{
					usrToolbarManager.Tools[mToolTextKeys[i, 0]].SharedProps.Caption = StringCache.Instance[mToolTextKeys[i, 1]];
				}
			}

			for (int i = 0; i < mToolTipKeys.GetLength(0); i++)
			{
				if (usrToolbarManager.Tools.Exists(mToolTipKeys[i, 0]))
				{
					usrToolbarManager.Tools[mToolTipKeys[i, 0]].SharedProps.ToolTipText = StringCache.Instance[mToolTipKeys[i, 1]];
				}
			}
		}

		#endregion
	}
}
