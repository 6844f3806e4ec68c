/*
 * Starts the application and gets the main window ready to run. Main installs handlers for
 * unhandled exceptions and process exit. It uses a named mutex so that only one starting instance
 * at a time goes through licensing and the splash screen, then builds a MainForm and runs the
 * message loop. The required order is: constructor (starts the monitor thread and registers the
 * form), InitialiseForm (builds menus, toolbars, resizing and event subscriptions),
 * HandleArguments (chooses landing page, file or script, and may spawn more processes), then
 * Application.Run. LoadFile and LoadScript are the two ways content reaches the data screen.
 */
using System;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections;
using System.Threading;
using Microsoft.Win32;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinListView;

using iTextSharp.text;
using iTextSharp.text.pdf;

using TalraBex.Controller;
using TalraBex.ControlLib;
using TalraBex.ControlLib.Palette;
using TalraBex.Commands;
using static TalraBex.Constants;
using TalraBex.DataModel;
using UIState = TalraBex.DataModel.UIState;
using TalraBex.Language;
using TalraBex.GUI.UIControls;
using TalraBex.GUI.Practices;
using TalraBex.ResizeLib;
using TalraBex.ViewController;
using TalraBex.Common.Email;
using TalraBex.ConfigLibrary;

using LicenseManager = TalraBex.Controller.LicenseManager;

namespace TalraBex.GUI
{
    public partial class MainForm : BaseForm
    {
        private int mHHProcID = int.MinValue;
        /// <summary>
        /// Starts empty. HandleArguments stores the first non-option command-line argument here
        /// when any files are given.
        /// </summary>
        private string mFileToLoad = "";
     
        public MainForm()
        {
            // In design mode the trace output is closed first, so a designer-hosted form writes no
            // trace.
            if (this.DesignMode)
            {
                Utils.Trace.Trace.Close();
            }

            // RunOnce runs one pass synchronously before the loop thread starts, so its work is
            // done by the time the constructor returns.
            mMonitor = new Monitor();
            mMonitor.RunOnce();
            
            Thread lThread = new Thread(new ThreadStart(mMonitor.RunLoop));
            // A background thread does not keep the process alive, so closing the form ends the
            // application even while RunLoop is still looping.
            lThread.IsBackground = true;
            lThread.Name = "MonitorThread";

            lThread.Start();

            // The thread is kept in mMonitorThreads so other code can reach it later.
            mMonitorThreads.Add(lThread);

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_MODEST, "Entry: MainForm()");

            // Registers this instance as the application's main form. LoadScript depends on this,
            // because it reaches the data screen through
            // ApplicationStateManager.Instance.MainForm.
            ApplicationStateManager.Instance.MainForm = this;

            ViewControllerManager.Instance.CreatePageThreadingHelper();
        }

        /// <summary>
        /// Entry point for the application
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // Set the main thread's apartment state to STA as this 
            // is required for invoking some COM controls. If this isn't done
            // COM objects will receive 'GetMessage failed' exceptions.
            // [STAThread] has already made it STA; Mono refuses the setter on a started thread.
            if (Thread.CurrentThread.GetApartmentState() != System.Threading.ApartmentState.STA)
            Thread.CurrentThread.ApartmentState = System.Threading.ApartmentState.STA;

            // Add the event handler for handling UI thread exceptions to the event.
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

            // Add the event handler for handling non-UI thread exceptions to the event. 
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            // Add handler for when the application exits.
            AppDomain.CurrentDomain.ProcessExit += new EventHandler(CurrentDomain_ProcessExit);

            using (EnableThemingInScope lTheme = new EnableThemingInScope(true))
            {
                // name must be same for all products
                string lGUID = "084466ac-f73f-11db-8314-0800200c9a66";
                // The mutex is named and not initially owned. Any process opening the same name
                // shares it, so it coordinates separate instances of the program.
                using (Mutex lOneInstanceOnly = new Mutex(false, lGUID))
                {
                    // With a zero timeout the wait returns at once. True means no other instance
                    // is currently in its licensing or splash phase, and this process now owns the
                    // mutex.
                    if (lOneInstanceOnly.WaitOne(0, false))
                    {
                
                        // A trial, or a licence that is not valid, sends the user through the
                        // licensing dialog before anything else is shown.
                        if (LicenseManager.Instance.TrialMode() || !LicenseManager.Instance.LicenseValid())
                        {
                            Licensing.LicensingSplash lLicensingForm = new TalraBex.GUI.Licensing.LicensingSplash();
                            
                            DialogResult lResult = lLicensingForm.ShowDialog();
                            // Any result other than OK (for example a closed dialog) releases the
                            // mutex so a waiting instance can proceed, and exits with -1.
                            if (lResult != DialogResult.OK)
                            {
                                lOneInstanceOnly.ReleaseMutex();
                                return -1;
                            }
                            lLicensingForm.Close();
                            lLicensingForm.Dispose();
                        }

                        // check again in case trial has expired
                        if (!LicenseManager.Instance.LicenseValid())
                        {
                            // The dialog may have closed with OK and still left no valid licence.
                            // In that case a message is shown and the process exits with -1.
                            MessageBox.Show(StringCache.Instance["MessageBoxLicensingFailureText"],
                            StringCache.Instance["MessageBoxLicensingFailureCaption"]);
                            return -1;
                        }

                        SplashScreen.ShowSplashScreen();
                        // The mutex is released only after the splash is shown. A second instance
                        // launched during licensing takes the else branch.
                        lOneInstanceOnly.ReleaseMutex();
                    }
                    else
                    {
                        // An instance that could not get the mutex never shows the licensing
                        // dialog. If it is in trial or unlicensed, it exits silently with -1.
                        // Otherwise it continues without a splash screen.
                        if (LicenseManager.Instance.TrialMode() || !LicenseManager.Instance.LicenseValid())
                        {
                            return -1;
                        }
                    }
                }

                // check again in case trial has expired
                if (!LicenseManager.Instance.LicenseValid())
                {
                    // Runs after both branches, so an instance that skipped the licensing dialog
                    // is still refused when the licence is not valid.
                    MessageBox.Show(StringCache.Instance["MessageBoxLicensingFailureText"],
                    StringCache.Instance["MessageBoxLicensingFailureCaption"]);
                    return -1;
                }

                // The constructor starts the monitor and registers the form. InitialiseForm must
                // then run before the arguments are applied, because script mode drives the data
                // screen and menus that InitialiseForm creates.
                MainForm lMainForm = new MainForm();
                lMainForm.InitialiseForm();

                lMainForm.CreateControl();
                // The form's control is created before the resize-buffering flag is set and the
                // arguments are applied.
                lMainForm.mBufferResizing = true;

                // This runs before Application.Run. A /script is therefore executed before the
                // message loop starts, and FileToLoad and the landing-page flag are set before the
                // first Activated event.
                lMainForm.HandleArguments(args);

                Application.Run(lMainForm);
            }

            // Returns 0 once the message loop ends. The early -1 returns cover licensing refusals
            // only.
            return 0;
        }

        /// <summary>
        /// Reads the command line into the form (see Main): /script, /savescript[:name] and the
        /// files to open.
        /// </summary>
        internal void HandleArguments(string[] args)
        {
            // Every branch below sets mShowLandingPage. It stays true only when no file argument
            // is given (or there are no arguments at all).
            MainForm lMainForm = this;
            {
                if (args.Length > 0)
                {
                    // Script Mode - /script supercedes all
                    if (args[0].ToLower() == "/script" && args.Length > 1)
                    {
                        // Script mode needs /script plus a path. A lone /script is not script
                        // mode: it falls to the file loop, where it is ignored as an unknown
                        // option.
                        ApplicationStateManager.Instance.RunningScript = true;
                        int lNumCommands = 0;			// no limit
                        if (args.Length > 2)
                        {
                            // The optional third argument limits the number of commands read. A
                            // non-numeric value makes int.Parse throw FormatException. When the
                            // argument is absent, 0 is passed on.
                            lNumCommands = int.Parse(args[2]);
                        }

                        lMainForm.mShowLandingPage = false;
                        // LoadScript is marked Conditional("DEBUG"), so this call is dropped
                        // unless DEBUG is defined. The flags below are still reset either way.
                        lMainForm.LoadScript(args[1], lNumCommands);

                        // Runs after the script finishes, so script recording is turned off for
                        // the rest of the session and the running flag is cleared.
                        ScriptCommand.ScriptingEnabled = false;
                        ApplicationStateManager.Instance.RunningScript = false;
                    }
                    else
                    {
                        // iterate through the rest of the arguments
                        ArrayList lList = new ArrayList();
                        // We want to process multiple filenames in case they open multiple files at once
                        foreach (string lArg in args)
                        {
                            // Any argument not starting with '/' is treated as a file to open.
                            // Option arguments other than savescript are ignored.
                            if (lArg[0] != '/')
                            {
                                lList.Add(lArg);
                            }
                            else if (lArg.Length >= 11 && lArg.Substring(1,10).ToLower() == "savescript")
                            {
                                // "/savescript" is 11 characters and "/savescript:" is 12, so a
                                // name is present only beyond index 12. Example: "/savescript:run"
                                // gives "run", which becomes "run.pxs".
                                if (lArg.Length > 12)
                                {
                                    ScriptCommand.Filename = lArg.Substring(12);

                                    if (!ScriptCommand.Filename.ToLower().EndsWith(".pxs"))
                                    {
                                        // The .pxs check ignores case, so "RUN.PXS" is kept as
                                        // given while "run" gains the extension.
                                        ScriptCommand.Filename += ".pxs";
                                    }
                                }
                                else
                                {
                                    // With no name, the script goes under the common application
                                    // data folder, named "Script" followed by a timestamp and
                                    // .pxs. The "hh" field is the 12-hour hour.
                                    ScriptCommand.Filename = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                                        @"\Torridon\Swiftlight\Script" + DateTime.Now.ToString("yyyyMMdd-hhmmss") + ".pxs";
                                }

                                // The options loop finishes before any process is spawned. A
                                // /savescript placed after the file names therefore still affects
                                // the children started below.
                                ScriptCommand.ScriptingEnabled = true;
                            }
                        }


                        // no extra files to load
                        if (lList.Count == 0)
                        {
                            // No files were named, so the landing page will show on activation.
                            lMainForm.mShowLandingPage = true;
                        }
                        else if (lList.Count == 1)
                        {
                            lMainForm.mShowLandingPage = false;
                            lMainForm.FileToLoad = (string)lList[0];
                        }
                        else
                        {
                            // we have multiple files to load so write the first filename into FileToLoad
                            // and spawn instances for the rest
                            lMainForm.mShowLandingPage = false;
                            // Only the first file is loaded by this process. Each further file
                            // gets its own new process of the same executable.
                            lMainForm.FileToLoad = (string)lList[0];

                            for (int i = 1; i < lList.Count; i ++)
                            {
                                // check if we need to save the output of any new instances
                                if (ScriptCommand.ScriptingEnabled)
                                {
                                    // we make the script output files in sequence...
                                    string lTempFilename = ScriptCommand.Filename.Substring(0,ScriptCommand.Filename.Length - 4);
                                    // The last four characters (".pxs") are removed and the file's
                                    // index is appended. Example: "run.pxs" with two extra files
                                    // gives "run-1.pxs" and "run-2.pxs", so no two instances write
                                    // the same script.
                                    lTempFilename = lTempFilename + "-" + i.ToString("0") + ".pxs";
                                    
                                    // Both values are wrapped in quotes so paths containing spaces
                                    // reach the child as single arguments.
                                    ProcessStartInfo lProcessStartInfo = new ProcessStartInfo
                                        (Application.ExecutablePath, string.Format("/savescript:\"{0}\" \"{1}\"", lTempFilename, lList[i]));

                                    Process.Start(lProcessStartInfo);
                                }
                                else
                                {
                                    // Without recording, each child receives only its quoted file
                                    // name, so it follows the single-file path of this method.
                                    ProcessStartInfo lProcessStartInfo = new ProcessStartInfo
                                        (Application.ExecutablePath, string.Format("\"{0}\"", lList[i]));

                                    Process.Start(lProcessStartInfo);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // No arguments at all, which gives the same outcome as an argument list with
                    // no files.
                    lMainForm.mShowLandingPage = true;
                }
            }
        }

        /// <summary>
        /// True when the first activation will show the landing page.
        /// </summary>
        internal bool ShowLandingPageOnActivate
        {
            // Reports the flag that HandleArguments set. It has no setter, so only this class
            // changes it.
            get { return mShowLandingPage; }
        }

        public string FileToLoad
        {
            // A plain store with no side effect. Setting it does not load anything.
            set { mFileToLoad = value; }
            get { return mFileToLoad; }
        }

        public void LoadFile(string xiPath)
        {
            try
            {

                // A null or empty path creates a new project instead of loading one. Both cases
                // end by switching the data screen to the list view.
                if (xiPath != null && xiPath != "")
                {
                    // The delegate is bound by method name to the ViewControllerManager singleton.
                    // CreateDelegate throws ArgumentException if no ResetViewControllers method
                    // matches ResetVCsDelegate.
                    Delegate lResetVCDelegate = Delegate.CreateDelegate(typeof(ViewControllerManager.ResetVCsDelegate),
                        ViewControllerManager.Instance, "ResetViewControllers");
                    Interface.Instance.LoadProjectFromFile(xiPath, lResetVCDelegate);
                    usrDataScreen.ChangeActiveView(UIState.eViewType.VI_LIST);
                    // The project is marked loaded before the status-report menu items are
                    // refreshed, so the refresh sees the new state. The toolbar texts are then
                    // redone for the loaded project.
                    ApplicationStateManager.Instance.ProjectLoaded = true;
                    ApplicationStateManager.Instance.UpdateStatusReportMenuItems();
                    
                    SetUpToolbarText();

                }
                else
                {
                    Interface.Instance.CreateNewProject(true, null);
                    usrDataScreen.ChangeActiveView(UIState.eViewType.VI_LIST);
                }
            }
            catch (System.IO.FileNotFoundException)
            {
                //catch bad filepath
                MessageBox.Show(StringCache.Instance["MessageBoxFileNotFoundText"], StringCache.Instance["MessageBoxFileNotFoundTitle"]);
            }
            catch (System.Exception)
            {
                // Every other exception goes to the caller. A bare throw keeps the original stack
                // trace.
                throw;
            }
        }

        /// <summary>
        /// Calls to this method are dropped unless DEBUG is defined, so script playback is
        /// available only in such builds.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        public void LoadScript(string xiPath, int xiCommandsToRead)
        {
            try
            {
                // Create the script interpreter
                ViewControllerManager.Instance.LockViewControllerManager();
                // The lock is taken inside the try, so the finally block releases it even when
                // reading the file or running a command throws.
                ArrayList lCommandArrayList = ScriptCommand.ReadList(xiPath);
                ScriptInterpreter lScriptInterpreter = new ScriptInterpreter(lCommandArrayList);
                // The count is passed through unchanged. The data screen is found through the form
                // registered in the constructor.
                lScriptInterpreter.Go(((MainForm)ApplicationStateManager.Instance.MainForm).DataScreen, xiCommandsToRead);
            }
            finally
            {
                // Don't forget to unlock any locks held when an exception gets thrown(ish)
                ViewControllerManager.Instance.UnlockViewControllerManager();
            }
        }

        public void InitialiseForm()
        {
            // Each trace line carries the counter and then increments it, so the last
            // "InitialiseForm" number in the trace shows how far the method got.
            int lStepCounter = 0;
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());

            // Resets the current file name before any control exists, so the title set next
            // reflects an unnamed project.
            ApplicationStateManager.Instance.CurrentFileName = "";

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            // First off initialise the main part of the Ui that has been generated by the wizard
            InitializeComponent();

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            // Set the title text appropriately.
            SetFormTitleText(true);

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            // Create the menus and Toolbars 
            CreateMenusAndToolbars();
            // The tools are in the manager only now, so their texts are set again.
            SetUpToolbarText();

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            // Separators and shortcuts need the tools that CreateMenusAndToolbars has just added.
            SetMenuItemProperties();
            

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            // Set up the main components for online help stuff
            this.HelpRequested += new HelpEventHandler(MainForm_OnHelpRequested);

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            // Wire up controls
            WireUpControls();

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            // Create the resizer manager... this class determines window resizing
            // when you resize the main form
            SetUpResizeManager();

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            //Get the DataScreen to perform resizing when needed
            SetUpDataScreenEvents();

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            // Change the backcolour of the main dataScreen
            usrDataScreen.BackColor = CustomSettings.Colours.PageSurrounds;

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            // The navigation bar's gradient is offset by the palette's body height.
            mNavBar.GradientOffsetPixels = mObjectPalette.BodyHeight;

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());

            // Setup the main object handlers for exectuing help commands
            UIControlHandler.Instance.OnHelpRequested += new UIControlHandler.HelpRequestedHandler(OnHelpRequested);

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            // hook up the data screen to the context menu
            usrToolbarManager.SetContextMenuUltra(usrDataScreen, usrMenuContext.Key);

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            // Hook up the MainForm to the context menu
            usrToolbarManager.SetContextMenuUltra(this, usrMenuContext.Key);

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            // Hook the context menu's BeforeToolDropdown event
            usrMenuContext.BeforeToolDropdown += new BeforeToolDropdownEventHandler(BeforeContextMenuDropdown);
            

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            // Hook up the manager to recieving a response from a bullet control being right clicked
            ViewControllerManager.Instance.OnBulletControlClicked += new EventHandler(OnReceivedRightClick);

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            // Font changes and selection changes both go to OnCurrentSelectionChanged.
            ViewControllerManager.Instance.OnFontChanged += new EventHandler(OnCurrentSelectionChanged);

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            ApplicationStateManager.Instance.OnCurrentSelectionChanged += new ApplicationStateManager.CurrentSelectionChanged(OnCurrentSelectionChanged);

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            mObjectPalette.OnPaletteDoubleClick += new Palette.PaletteDoubleClick(ObjectPalette_OnPaletteDoubleClick);

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            mObjectPalette.OnPaletteDragDrop += new Palette.PaletteDragDrop(ObjectPalette_OnPaletteDragDrop);

            // The nav bar's OnButtonClicked event is looked up by name and wired to
            // UIControlHandler's GoTo method.
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            // Add an event handler dynamically
            EventInfo lEventInfo = mNavBar.GetType().GetEvent("OnButtonClicked");

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            // If either the event or the method cannot be found, no handler is added and no error
            // is raised. The "XX" trace lines appear only inside this branch.
            if (lEventInfo != null)
            {
                MethodInfo lMethodInfo = UIControlHandler.Instance.GetType().GetMethod("GoTo");

                Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseFormXX" + lStepCounter++.ToString());
                if (lMethodInfo != null)
                {
                    Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseFormXX" + lStepCounter++.ToString());
                    // CreateDelegate throws ArgumentException if GoTo's signature does not fit the
                    // event's handler type.
                    Delegate lDelegate = Delegate.CreateDelegate(lEventInfo.EventHandlerType, lMethodInfo);
                    lEventInfo.AddEventHandler(mNavBar, lDelegate);
                }
            }

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            Activated += new EventHandler(MainForm_Activated);

            // With KeyPreview set, the form receives key events before the focused control does.
            KeyPreview = true;

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            ApplicationStateManager.Instance.OnCurrentFileNameChanged += new ApplicationStateManager.CurrentFileNameChangedHandler(ASM_OnCurrentFileNameChanged);
            // Changes to the undo stack, changes to the redo stack, and the command manager's
            // changes-since-save notice all go to one handler.
            ApplicationStateManager.Instance.OnUndoStackEmptyChanged += new ApplicationStateManager.UndoStackEmptyChangedHandler(ASM_OnFileDirtyChanged);
            ApplicationStateManager.Instance.OnRedoStackEmptyChanged += new ApplicationStateManager.RedoStackEmptyChangedHandler(ASM_OnFileDirtyChanged);

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            CommandManager.Instance.NotifyChangesMadeSinceSave += new EventHandler(ASM_OnFileDirtyChanged);

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            UIControlHandler.ProjectLoaded += new EventHandler(OnProjectLoad);
            UIControlHandler.ProjectClosed += new EventHandler(OnProjectClosed);

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_DETAILED, "InitialiseForm" + lStepCounter++.ToString());
            // The sidebar splitter starts disabled.
            splSidebar.Enabled = false;

            // When the legend colour setting changes, the colour menu items are repainted through
            // the handler below.
            CustomSettings.Colours.AGLegendColourChanged += new EventHandler(Colours_OnAGLegendColourChanged);
            
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG_MODEST, "Exit:  MainForm()");
        }

        private void Colours_OnAGLegendColourChanged(object sender, EventArgs e)
        {
            // Forwards the colour-setting change to the menu refresh and ignores sender and
            // arguments.
            UpdateColourMenuItemColours();
        }

        /// <summary>
        /// Use this to set properties that cant be done with the designer
        /// </summary>
        private void SetMenuItemProperties()
        {
            // Set First in group items
            usrMenuFile.Tools[usrButtonToolSave.Key].InstanceProps.IsFirstInGroup = true;
            // IsFirstInGroup starts a new group at that tool, so a separator is drawn before it in
            // the menu.
            usrMenuFile.Tools[usrButtonToolPrintPreview.Key].InstanceProps.IsFirstInGroup = true;
            usrMenuFile.Tools[usrButtonToolFileAddressBookImportPlaceHolder.Key].InstanceProps.IsFirstInGroup = true;
            usrMenuFile.Tools[usrButtonToolExit.Key].InstanceProps.IsFirstInGroup = true;

            usrMenuEdit.Tools[usrButtonToolCut.Key].InstanceProps.IsFirstInGroup = true;
            usrMenuEdit.Tools[usrButtonToolDelete.Key].InstanceProps.IsFirstInGroup = true;
            usrMenuEdit.Tools[usrButtonToolEditHide.Key].InstanceProps.IsFirstInGroup = true;
            usrMenuEdit.Tools[usrButtonToolFind.Key].InstanceProps.IsFirstInGroup = true;
            usrMenuEdit.Tools[usrButtonToolEditMergeAGsPlaceHolder.Key].InstanceProps.IsFirstInGroup = true;
            usrMenuEdit.Tools[usrMenuEditToolbars.Key].InstanceProps.IsFirstInGroup = true;

            usrMenuGoTo.Tools[usrButtonToolGoToProjectDirection.Key].InstanceProps.IsFirstInGroup = true;
            usrMenuConfiguration.Tools[usrButtonToolConfigurationFormat.Key].InstanceProps.IsFirstInGroup = true;
            usrMenuConfiguration.Tools[usrConfigurationSort.Key].InstanceProps.IsFirstInGroup = true;

            // The filter tool is hidden.
            usrButtonToolFilter.SharedProps.Visible = false;

            usrMenuReporting.Tools[usrSetBaseline.Key].InstanceProps.IsFirstInGroup = true;
            usrMenuReporting.Tools[usrButtonToolReportingNew.Key].InstanceProps.IsFirstInGroup = true;

            usrMenuHelp.Tools[usrButtonToolHelpCheckForUpdates.Key].InstanceProps.IsFirstInGroup = true;
            // A trial has no activation to move, as in About.
            usrButtonToolHelpTransferActivation.ValidLicense = !LicenseManager.Instance.TrialModeCached();

            // Shortcuts are set on SharedProps, so every instance of a tool, in menus and on
            // toolbars, shares the same key.
            usrButtonToolNew.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlN;

            usrButtonToolOpen.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            usrButtonToolSave.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            usrButtonToolPrint.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            usrButtonToolExit.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlQ;

            usrButtonToolCut.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            usrButtonToolCopy.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            usrButtonToolPaste.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlV;

            usrButtonToolUndo.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
            usrButtonToolRedo.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlY;

            usrButtonToolFind.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
            usrButtonToolReplace.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlH;
            usrButtonToolDelete.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlD;

            usrButtonToolConfigurationPageBody.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
            usrButtonToolConfigurationFormat.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlT;

            usrButtonToolReportingTimelineReview.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlR;

            usrStateButtonBold.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlB;
            usrStateButtonUnderline.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
            usrStateButtonItalics.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlI;

            // Ctrl+1 to Ctrl+8 map to the Go To pages in this order: project direction, standard
            // timeline, activity group summary, activity group detail, action list, action list
            // over time, contact list, issue log.
            usrButtonToolGoToActionList.SharedProps.Shortcut = System.Windows.Forms.Shortcut.Ctrl5;
            usrButtonToolGoToActionListOverTime.SharedProps.Shortcut = System.Windows.Forms.Shortcut.Ctrl6;
            usrButtonToolGoToActivityGroupDetail.SharedProps.Shortcut = System.Windows.Forms.Shortcut.Ctrl4;
            usrButtonToolGoToActivityGroupSummary.SharedProps.Shortcut = System.Windows.Forms.Shortcut.Ctrl3;
            usrButtonToolGoToContactList.SharedProps.Shortcut = System.Windows.Forms.Shortcut.Ctrl7;
            usrButtonToolGoToIssueLog.SharedProps.Shortcut = System.Windows.Forms.Shortcut.Ctrl8;
            usrButtonToolGoToProjectDirection.SharedProps.Shortcut = System.Windows.Forms.Shortcut.Ctrl1;

            usrButtonToolTimelineStandard.SharedProps.Shortcut = System.Windows.Forms.Shortcut.Ctrl2;

            usrButtonToolConfigurationSortMoveItemUp.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlJ;
            usrButtonToolConfigurationSortMoveItemDown.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlK;
            // Adding Shift to the move-up and move-down keys (J and K) moves the item all the way
            // to the top or bottom.
            usrButtonToolConfigurationSortMoveItemToTop.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftJ;
            usrButtonToolConfigurationSortMoveItemToBottom.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftK;

            // Both presence flags are read once here. The visibility set below does not change if
            // mail or calendar support appears later in the session.
            bool lCalendarFound = EmailIntegrationManager.CalendarPresent;
            bool lMailPresent = EmailIntegrationManager.MailPresent;

            // Outlook
            usrButtonToolSendExport.SharedProps.Visible = lMailPresent;
            usrButtonToolSendTalraBex.SharedProps.Visible = lMailPresent;
            usrFileSendMenu.SharedProps.Visible = lMailPresent;

            // Address book import stays visible whether or not mail is present.
            usrButtonToolFileAddressBookImport.SharedProps.Visible = true;

            usrMenuContextSendExport.SharedProps.Visible = lMailPresent;

            // Calendar export tools depend on calendar presence, separately from the mail-based
            // send tools above.
            usrButtonToolFileOutlookExport.SharedProps.Visible = lCalendarFound;
            usrMenuContextOutlookExport.SharedProps.Visible = lCalendarFound;
            usrMenuContextOutlookAGExport.SharedProps.Visible = lCalendarFound;


            // Runs last so the dividers are set after the tools' visibility has been decided
            // above.
            SetToolbarDividers();
        }

    }
}
