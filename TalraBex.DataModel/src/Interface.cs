using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using static TalraBex.DataModel.BulletHelper;
using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.Common.MessageBox;
using TalraBex.ConfigLibrary;
using TalraBex.DataModel.Objects;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using Trace = TalraBex.Utils.Trace;

namespace TalraBex.DataModel
{
    /// <summary>
    /// Class defines the data interface to the project.
    /// </summary>
    public class Interface
    {
        #region Private Fields

        private Interface()
        {
            Trace.Trace.Write(eTraceLevel.DEBUG, "Constructor");

            // The custom settings are repointed at this instance when the single instance is
            // created.
            CustomSettings.ChangeInstance(new InterfaceCustomSettings(this));

            Trace.Trace.Write(eTraceLevel.DEBUG, "Complete");
        }

        /// <summary>
        /// This is created by the static initialiser, so every caller shares one interface.
        /// </summary>
        private static readonly Interface mInstance = new Interface();

        #endregion

        #region Public Methods

        /// <summary>
        /// This property allows you to retrieve a single instance of the Interface object.
        /// </summary>
        public static Interface Instance
        {
            get
            {
                return mInstance;
            }
        }

        /// <summary>
        /// This property returns the current Project.
        /// </summary>
        public Objects.ReadOnly.IProjectRO CurrentProject
        {
            get
            {
                Trace.Trace.Write(eTraceLevel.VERBOSE, "CurrentProject.Get");

                return mCurrentProject;
            }
        }

        /// <summary>
        /// This method sets the current project.
        /// </summary>
        /// <param name="xiProject"></param>
        public void SetCurrentProject(Project xiProject)
        {
            Trace.Trace.Write(eTraceLevel.DEBUG, "Start");

            // Bullets are cleared and title bindings moved before the switch, so nothing from the
            // old project is shown against the new one.
            ProjectBulletHelper.ClearBullets();
            AGDBulletHelper.ClearBullets();

            ProjectTitleHelper.UnbindProjectEvents(mCurrentProject);
            mCurrentProject = xiProject;
            ProjectTitleHelper.BindToProjectEvents(mCurrentProject);

            // Every project made current gets the change handler that sets mWorkDone.
            SetProjectHandlers();
            Trace.Trace.Write(eTraceLevel.DEBUG, "Complete");
        }

        /// <summary>
        /// This method is used internally to set the necessary project handlers.
        /// </summary>
        protected void SetProjectHandlers()
        {
            mCurrentProject.ValueChangedHandlerAdd(ProjectChanged);
        }

        /// <summary>
        /// This method is called when the project has changed.
        /// </summary>
        /// <param name="xiSender"></param>
        /// <param name="xiArgs"></param>
        protected void ProjectChanged(Object xiSender, DataObjectUpdatedEventArgs xiArgs)
        {
            mWorkDone = true;
        }

        /// <summary>
        /// This property allows you to set the string containing the current filename.
        /// </summary>
        public String CurrentFilePath
        {
            get
            {
                return mCurrentFilePath;
            }
            set
            {
                mCurrentFilePath = value;
                // Listeners hear every assignment, including clearing to "" on close or a new
                // project.
                if (Instance.OnFilenameChanged != null)
                {
                    Instance.OnFilenameChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// This method Cleans the autosave file
        /// </summary>
        public void CleanAutoSave()
        {
            try
            {
                var autosaveFiles = new List<string> { AutoSavePathFirst, AutoSavePathFinal };
                autosaveFiles.ForEach(
                    x =>
                    {
                        if (File.Exists(x))
                        {
                            File.Delete(x);
                        }
                    });
            }
            catch (Exception) { DisplayAutosaveDeletionWarning(); }

            Config.Instance.RemoveAutoSaveFileFromRegistry(AutoSavePathFinal);
            // Resetting forces the next autosave to rebuild its path from the current file name.
            mAutoSavePath = null;
        }

        /// <summary>
        /// This method autosaves the current project.
        /// </summary>
        public void Autosave()
        {
            // After one access failure autosave stays off until a load or close re-enables it, so
            // the user is warned only once.
            if (!mAutoSaveAuthorized || CurrentProject == null) return; // Could not autosave previously, just drop
            try
            {
                // The project is written to the first path and copied to the final one only after
                // that write succeeds. A failed write never replaces the last good autosave.
                SaveProjectToFile(AutoSavePathFirst, true);
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show(string.Format(StringCache.Instance[StringCache.USER_GENERATED+682],new FileInfo(AutoSavePathFirst).DirectoryName), StringCache.Instance[StringCache.USER_GENERATED+683]);
                mAutoSaveAuthorized = false;
                return;
            }

            if (File.Exists(AutoSavePathFinal))
            {
                File.Delete(AutoSavePathFinal);
            }
            File.Copy(AutoSavePathFirst, AutoSavePathFinal);
            File.Delete(AutoSavePathFirst);

            // Prevents premature removal of files in use by this session
            if (!Config.Instance.AutoSaveFiles.Contains(AutoSavePathFinal))
            {
                Config.Instance.AddAutoSaveFileToRegistry(AutoSavePathFinal);
            }
        }

        /// <summary>
        /// This method is the file to which autosave finally copies the file once it has successfully been created.
        /// </summary>
        private String AutoSavePathFinal
        {
            get
            {
                return String.Format("{0}\\~{1}", 
                    new FileInfo(AutoSavePathFirst).DirectoryName, 
                    new FileInfo(AutoSavePathFirst).Name.Substring(1));
            }
        }

        /// <summary>
        /// This method is the initial location at which the autosave is created in case that it fails.
        /// </summary>
        private String AutoSavePathFirst
        {
            get
            {
                // The path is worked out once and cached until CleanAutoSave clears it, so later
                // renames take effect only after that reset.
                if (mAutoSavePath != null) return mAutoSavePath;

                mAutoSavePath = String.IsNullOrEmpty(mCurrentFilePath) ? String.Format(@"{0}\{1}\_{2}_{3}.pptx",
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "TalraBex",
                    Process.GetCurrentProcess().Id,
                    DateTime.Now.ToString("yyyyMMddHHmmss")) : String.Format("{0}\\_{1}~{2}", 
                    new FileInfo(mCurrentFilePath).DirectoryName, 
                    Process.GetCurrentProcess().Id, 
                    CurrentFileName);
                return mAutoSavePath;
            }
        }

        /// <summary>
        /// This method returns true if the given file lies within the local application data directory.
        /// </summary>
        /// <param name="xiFileName"></param>
        /// <returns></returns>
        public bool IsInAutoSaveDirectory(String xiFileName)
        {
            // This is a plain prefix test on the path string, as written. Untitled autosaves are
            // created under this folder.
            return !String.IsNullOrEmpty(xiFileName) &&
                    xiFileName.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
        }

        public void DisplayAutosaveDeletionWarning()
        {
            SuppressibleMessageBox.Show(StringCache.Instance[StringCache.USER_GENERATED + 918],
                StringCache.Instance[StringCache.USER_GENERATED + 919], MessageBoxButtons.OK, MessageBoxIcon.Warning, new DialogResult[0], DialogResult.OK, string.Empty, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// This property returns the current filename in string form.
        /// </summary>
        public String CurrentFileName
        {
            get
            {
                // An empty path makes FileInfo throw, so this needs a saved file.
                return new FileInfo(mCurrentFilePath).Name;
            }
        }

        /// <summary>
        /// This event is raised when the filename property is changed. (New file save etc)
        /// </summary>
        public event EventHandler OnFilenameChanged;

        /// <summary>
        /// This method loads the named file into the project. If an error is encountered reverts to default project.
        /// </summary>
        /// <param name="xiFilename"></param>
        /// <param name="xiLoadSuccessfulCallback"></param>
        public void LoadProjectFromFile(String xiFilename, Delegate xiLoadSuccessfulCallback)
        {
            Trace.Trace.Write(eTraceLevel.DEBUG, "Constructor");

            if (File.Exists(xiFilename))
            {
                ScriptCommand.AddCommandToList(new ScriptCommand(eScriptCommand.LoadFile, xiFilename));

                using (FileStream fs = new FileStream(xiFilename, FileMode.Open, FileAccess.Read))
                {
                    try
                    {
                        mLoadingProjectFlag = true;

                        long TotalProjectSize = fs.Length;

                        // Loading the project triggers its own change events while
                        // mLoadingProjectFlag is set, and listeners can test that flag.
                        SetCurrentProject(Project.Load(fs, xiLoadSuccessfulCallback));

                        fs.Close();

                        UpdateRecentFileKeys(xiFilename, "");
                        // When an autosave was opened, the autosave files and the loaded copy are
                        // deleted. The project then takes the original file's name, so the next
                        // save targets the real file.
                        if (mLoadingAutoSave)
                        {
                            CleanAutoSave();
                            File.Delete(xiFilename); // Delete new load file
                            CurrentFilePath = GetOriginalNameFromAutosave(xiFilename);
                        }
                        else
                        {
                            CurrentFilePath = xiFilename;
                        }
                    }
                    finally
                    {
                        // The flags are reset and LoadComplete raised even if loading threw, so
                        // listeners are never left waiting on a half-finished load.
                        mLoadingAutoSave = false;
                        mLoadingProjectFlag = false;
			// First, we need to pass the event along to objects in the interface.
                        OnLoadComplete(new EventArgs());
                    }
                }

		// Then, we need to tell the forms to do the same - passing the event along.
                if (OnBackgroundRepaginateRequired != null)
                {
                    OnBackgroundRepaginateRequired();	// This fires off the forms events.
                }

                // By setting the font cache here, we ensure it is updated on the page system the instant that it is loaded.
                CustomSettings.Font.ProjectCustomFontCache = Instance.CurrentProject.ProjectCustomFontName;
            }
            else
            {
                throw new FileNotFoundException(StringCache.Instance[StringCache.USER_GENERATED+684]);
            }

            // A successful load re-enables autosave after an earlier access failure.
            mAutoSaveAuthorized = true;
            Trace.Trace.Write(eTraceLevel.DEBUG, "Complete");
        }

        /// <summary>
        /// This method returns the original name for the loaded file.
        /// </summary>
        /// <param name="xiFilename"></param>
        /// <returns></returns>
        private String GetOriginalNameFromAutosave(String xiFilename)
        {
            String _name = Path.GetFileName(xiFilename);
            // Names that do not start with '~' are not autosaves and are returned unchanged.
            if (_name[0] == '~')
            {
                // This skips the leading '~' and the process id up to the second '~'. For
                // "~4321~Plan.pptx", IndexOf on "4321~Plan.pptx" gives 4, plus 2 is 6, and
                // Substring(6) gives "Plan.pptx". With no second '~' the index is -1, giving 1, so
                // only the leading '~' is dropped.
                int _fileSep = _name.Substring(1).IndexOf('~') + 2;
                return Path.GetDirectoryName(xiFilename) + "\\" + _name.Substring(_fileSep);
            }
            return xiFilename;
        }

        /// <summary>
        /// This method updates the recent file keys in the registry.
        /// </summary>
        /// <param name="xiNewFileName"></param>
        /// <param name="xiOldFileName"></param>
        protected void UpdateRecentFileKeys(String xiNewFileName, String xiOldFileName)
        {
            ArrayList _recentFiles = new ArrayList();

            _recentFiles.Add(Config.Instance.ReadString(TalraBex.ConfigLibrary.Config.RECENT_FILE_ENTRY_1,
                                                        TalraBex.ConfigLibrary.Config.VALUE_ENTRY, ""));
            _recentFiles.Add(Config.Instance.ReadString(TalraBex.ConfigLibrary.Config.RECENT_FILE_ENTRY_2,
                                                        TalraBex.ConfigLibrary.Config.VALUE_ENTRY, ""));
            _recentFiles.Add(Config.Instance.ReadString(TalraBex.ConfigLibrary.Config.RECENT_FILE_ENTRY_3,
                                                        TalraBex.ConfigLibrary.Config.VALUE_ENTRY, ""));
            _recentFiles.Add(Config.Instance.ReadString(TalraBex.ConfigLibrary.Config.RECENT_FILE_ENTRY_4,
                                                        TalraBex.ConfigLibrary.Config.VALUE_ENTRY, ""));

            // ArrayList.Remove drops only the first match, hence the loop for blanks. The new and
            // old names are removed before the new one goes first. That avoids duplicates, and a
            // renamed file replaces its old entry. With four stored names plus a new one, the
            // oldest falls off because only four slots are written.
            while (_recentFiles.Contains(""))
            {
                _recentFiles.Remove("");
            }
            _recentFiles.Remove(xiNewFileName);
            _recentFiles.Remove(xiOldFileName);
            _recentFiles.Insert(0, xiNewFileName);

            if (_recentFiles.Count > 0)
            {
                Config.Instance.WriteString(TalraBex.ConfigLibrary.Config.RECENT_FILE_ENTRY_1,
                                            TalraBex.ConfigLibrary.Config.VALUE_ENTRY, _recentFiles[0].ToString());
            }
            else
            {
                Config.Instance.WriteString(TalraBex.ConfigLibrary.Config.RECENT_FILE_ENTRY_1,
                                            TalraBex.ConfigLibrary.Config.VALUE_ENTRY, "");
            }

            if (_recentFiles.Count > 1)
            {
                Config.Instance.WriteString(TalraBex.ConfigLibrary.Config.RECENT_FILE_ENTRY_2,
                                            TalraBex.ConfigLibrary.Config.VALUE_ENTRY, _recentFiles[1].ToString());
            }
            else
            {
                Config.Instance.WriteString(TalraBex.ConfigLibrary.Config.RECENT_FILE_ENTRY_2,
                                            TalraBex.ConfigLibrary.Config.VALUE_ENTRY, "");
            }

            if (_recentFiles.Count > 2)
            {
                Config.Instance.WriteString(TalraBex.ConfigLibrary.Config.RECENT_FILE_ENTRY_3,
                                            TalraBex.ConfigLibrary.Config.VALUE_ENTRY, _recentFiles[2].ToString());
            }
            else
            {
                Config.Instance.WriteString(TalraBex.ConfigLibrary.Config.RECENT_FILE_ENTRY_3,
                                            TalraBex.ConfigLibrary.Config.VALUE_ENTRY, "");
            }

            if (_recentFiles.Count > 3)
            {
                Config.Instance.WriteString(TalraBex.ConfigLibrary.Config.RECENT_FILE_ENTRY_4,
                                            TalraBex.ConfigLibrary.Config.VALUE_ENTRY, _recentFiles[3].ToString());
            }
            else
            {
                Config.Instance.WriteString(TalraBex.ConfigLibrary.Config.RECENT_FILE_ENTRY_4,
                                            TalraBex.ConfigLibrary.Config.VALUE_ENTRY, "");
            }
        }

        /// <summary>
        /// This method performs operations when the current file is closed.
        /// </summary>
        public void CloseFile()
        {
            ProjectTitleHelper.UnbindProjectEvents(mCurrentProject);

            ProjectBulletHelper.ClearBullets();
            AGDBulletHelper.ClearBullets();

            // Clearing the file path afterwards raises OnFilenameChanged with no project current.
            mCurrentProject = null;
            mAutoSaveAuthorized = true;
            CurrentFilePath = "";
        }

        /// <summary>
        /// This method performs the necessary steps to create a new blank project.
        /// </summary>
        public Project CreateNewProject(bool xiSetProject, ArrayList xiGuids)
        {
            Trace.Trace.Write(eTraceLevel.DEBUG, "Constructor");

            int _guidCounter = 0;

            //Create list of guids for use by both a new project, and when executing the on create new project script
            int _defaultGuidCount = 20;
            // The list is padded to at least 20 ids and recorded in the script, so replaying the
            // command recreates the same objects with the same ids. Five ids go to the project,
            // project row, contact, group and sub group, and the rest to the default timeline
            // rows. More than 15 default rows would run past 20 caller-free ids.
            if (xiGuids == null || xiGuids.Count < _defaultGuidCount)
            {
                if (xiGuids == null)
                {
                    xiGuids = new ArrayList();
                }
                for (int lop = xiGuids.Count; lop < _defaultGuidCount; lop++)
                {
                    xiGuids.Add(Guid.NewGuid());
                }
            }
            ScriptCommand.AddCommandToList(new ScriptCommand(eScriptCommand.CreateNewProject, xiGuids));

            // No undo/redo commands stored in stack, so need to clear custom names collection
            StringCache.Instance.CustomItemNames = new TalraBexNameValueCollection();

            // Ensure new project cannot overwrite previous one in font cache
            CustomSettings.Font.ProjectCustomFontCache = null;

            //Create project
            Project _project = new Project((Guid)xiGuids[_guidCounter++]);

            //create Project row
            TimelineRow _projectTimelineRow = _project.TimelineRowsRoot.CreateItem((Guid)xiGuids[_guidCounter++]);
            // -1 keeps the project process row ahead of the main rows, which are numbered from 0.
            _projectTimelineRow.SortOrder = -1;
            _projectTimelineRow.Type = eTimelineRowType.ProjectProcess;
            _project.TimelineRows.Add(_projectTimelineRow);

            //Create default contact, so no time is wasted making user do it themselves
            _project.CreateDefaultContact((Guid)xiGuids[_guidCounter++]);

            //Create project activity group
            ActivityGroup _projectActivityGroup = _project.ActivityGroupsRoot.CreateItem((Guid)xiGuids[_guidCounter++]);
            _projectActivityGroup.Type = eActivityGroupType.ProjectProcess;
            _projectActivityGroup.Title = StringCache.Instance.SentenceString(StringCache.Instance[StringCache.USER_GENERATED + 1270]);
            _projectActivityGroup.TimelineRow = _projectTimelineRow;
            _projectActivityGroup.StartDate = DateTime.Today.AddDays(-2);
            _projectActivityGroup.EndDate = DateTime.Today.AddMonths(3);
            _projectActivityGroup.ResponsibleContact = _project.Contacts[0];
            _project.PPActivityGroupSetToTimelineDates = true;

            //create sub activity group
            SubActivityGroup _subGroup = _project.SubActivityGroupsRoot.CreateItem((Guid)xiGuids[_guidCounter++]);
            _subGroup.Title = _projectActivityGroup.Title + Resources.DEFAULT_SUBACTIVITYGROUP_TITLE;
            _subGroup.StartDate = _projectActivityGroup.StartDate;
            _subGroup.EndDate = _projectActivityGroup.EndDate;
            _projectActivityGroup.SubActivityGroups.Add(_subGroup);

            _project.ActivityGroups.Add(_projectActivityGroup);


            //add default number of timeline rows
            for (int lop = 0; lop < CustomSettings.Timeline.DefaultNoOfTimelineRows; lop++)
            {
                TimelineRow _timelineRow = _project.TimelineRowsRoot.CreateItem((Guid)xiGuids[_guidCounter++]);
                _timelineRow.Type = eTimelineRowType.MainTimeline;
                _timelineRow.SortOrder = lop;

                _project.TimelineRows.Add(_timelineRow);
            }

            // Some flaw in float - not displaying some dates correctly - don't just set x.0
            _project.StartDate = DateTime.Now.AddDays(-2);
            _project.WeekOneDate = new DateTime(DateTime.Now.Year, 1, 1);
            _project.EndDate = _project.StartDate.AddDays(28);
            _project.Title = Resources.DEFAULT_PROJECT_TITLE;
            _project.Status = eStatus.InProgress;
            _project.StatusColour = eColour.Green;

            _project.WorkMondays = true;
            _project.WorkTuesdays = true;
            _project.WorkWednesdays = true;
            _project.WorkThursdays = true;
            _project.WorkFridays = true;
            _project.WorkSaturdays = false;
            _project.WorkSundays = false;

            // When xiSetProject is false the project is only built and returned. The current
            // project, file path and views are untouched.
            if (xiSetProject)
            {
                SetCurrentProject(_project);
                CurrentFilePath = "";
                if (OnBackgroundRepaginateRequired != null)
                {
                    OnBackgroundRepaginateRequired();
                }
            }

            // These flags are set after the project is made current and repagination is raised, so
            // they do not affect that first pass.
            _project.UseProjectCustomFontForDefaultEventFont = true;
            _project.UseProjectCustomFontForDefaultIssueFont = true;
            _project.UseProjectCustomFontForProjectFontName = true;
            _project.UseProjectCustomFontForTitleFont = true;

            Trace.Trace.Write(eTraceLevel.DEBUG, "Complete");
            return _project;
        }

        /// <summary>
        /// This method saves the current project to file. Methods that use this method must catch exceptions.
        /// </summary>
        /// <param name="xiFilename"></param>
        public void SaveProjectToFile(String xiFilename)
        {
            Trace.Trace.Write(eTraceLevel.DEBUG, "Constructor");

            SaveProjectToFile(xiFilename, false);

            Trace.Trace.Write(eTraceLevel.DEBUG, "Complete");
        }

        public void SaveProjectToFile(String xiFilename, bool xiAutosave)
        {
            Trace.Trace.Write(eTraceLevel.DEBUG, "Constructor");

            FileInfo _file = new FileInfo(xiFilename);
            FileInfo _backup = new FileInfo(xiFilename + DateTime.Now.ToString("yyyyMMddHHmmss") + Resources.UNDO_SUFFIX);
            String _failureText = xiAutosave ? Resources.ERROR__PROJECT_AUTOSAVE_FAILED : Resources.ERROR__PROJECT_SAVE_FAILED;

            long _modifiedTimeFromOriginal = 0;

            try
            {
                // copy the current file to a backup beside it.
                if (_file.Exists)
                {
                    // The backup name adds a second-resolution timestamp and the undo suffix to
                    // the full file name, so it sits beside the original.
                    _file.CopyTo(_backup.FullName, true);

                    _modifiedTimeFromOriginal = mCurrentProject.LastModifiedTime;
                }

                // FileShare.None keeps the file locked from the change check through the rewrite,
                // so no other writer can slip in between.
                using (FileStream _fileStream = new FileStream(xiFilename, FileMode.OpenOrCreate, FileAccess.ReadWrite,
                                                               FileShare.None))
                {
                    // Calculate last modified date in original file to determine that
                    // it hasn't changed since it was read from disk. If it has, because scheduler has updated it,
                    // remind user to save project to update as well. Just warn, as user may decide to save from
                    // another machine which resulted in a modified version in the shared directory anyway.
                    if (_fileStream.Length > 0 && xiFilename == CurrentFilePath) // Might not exist if autosaving before first save, or couldn't overwrite with root location
                    {
                        XmlDocument _xml = new XmlDocument();
                        _xml.XmlResolver = null;
                        _xml.Load(_fileStream);

                        XmlNode _node = _xml.SelectSingleNode("//LastModifiedTime");
                        if (_node != null && !String.IsNullOrEmpty(_node.InnerText))
                        {
                            // The stamp is compared as text with the value read at load or last
                            // save. Any difference means the file was written elsewhere since
                            // then, so the save is refused.
                            if (_node.InnerText != CurrentProject.LastModifiedTime.ToString())
                            {
                                throw new FileHasChangedException(eExceptionSeverity.Fatal, Resources.ERROR__PROJECT_SAVE_HAS_CHANGED);
                            }
                        }
                    }

                    try
                    {
                        //Only scan file. If error occurs while writing and XML file is corrupt, will be caught and original file will be restored.
                        _fileStream.SetLength(0);

                        // Autosaves do not advance LastModifiedTime. The stamp on the real file
                        // therefore still matches the next manual save's check.
                        if (!xiAutosave)
                        {
                            mCurrentProject.LastModifiedTime = DateTime.UtcNow.ToFileTimeUtc();
                        }

                        mCurrentProject.Save(_fileStream);
                        _fileStream.Flush();
                    }
                    catch (Exception _ex)
                    {
                        throw new SaveFailedException(eExceptionSeverity.Fatal, _failureText, _ex);
                    }
                    finally
                    {
                        _fileStream.Close();
                    }

                    // Only a real save clears the autosave, rotates the recent list (replacing the
                    // old name) and switches the current path. The old path is passed before
                    // CurrentFilePath changes.
                    if (!xiAutosave)
                    {
                        CleanAutoSave();
                        UpdateRecentFileKeys(xiFilename, mCurrentFilePath);
                        CurrentFilePath = xiFilename;
                    }
                }

                // at this point, we are guaranteed that the main file saved correctly, so we don't need to worry about the
                // backup file anymore.
                if (_backup.Exists)
                {
                    try
                    {
                        _backup.Delete();
                    }
                    catch
                    {
                        // Ignore failure to delete the backup here.
                    }
                }
            }
            catch (Exception _ex)
            {
                try
                {
                    if (_backup.Exists)
                    {
                        _backup.CopyTo(_file.FullName, true);
                        // Zero means no backup was made, so there is nothing to roll back to.
                        // Otherwise the stamp is put back to match the restored file, so a retry
                        // passes the change check.
                        if (_modifiedTimeFromOriginal != 0)
                        {
                            // Problem occurred and the backup has been restored.
                            // Keep previous version of LastModifiedTime so that it can be saved.
                            mCurrentProject.LastModifiedTime = _modifiedTimeFromOriginal;
                        }
                    }
                }
                catch
                {
                    //Hopefully prevents both exceptions from getting through at the same time
                }

                //preserve file has changed exceptions, as they need to be caught at a lower level
                // than this
                if (_ex is FileHasChangedException || _ex is UnauthorizedAccessException || _ex is SaveFailedException)
                {
                    throw;
                }

                // Any other problem will have resulted in the backup file being copied back to the original project name.
                throw new SaveFailedException(eExceptionSeverity.Fatal, _failureText, _ex);
            }
            finally
            {
                // Remove any backup that is left over.
                if (_backup.Exists)
                {
                    _backup.Delete();
                }
                
            }

            Trace.Trace.Write(eTraceLevel.DEBUG, "Complete");
        }

        /// <summary>
        /// This method deletes the specificed data object from the project. If the object encapsulates other objects
        /// it will be deleted in a cascade fashion. The method returns a dictionary of object types and ids,
        /// representing all of the objects deleted (including the one given as need to be).
        /// </summary>
        /// <param name="xiObjectToDestroy"></param>
        /// <returns></returns>
        public IDictionary DestroyObject(ProjectDataObjectBase xiObjectToDestroy)
        {
            Trace.Trace.Write(eTraceLevel.DEBUG, "Constructor");

            if (xiObjectToDestroy == null)
            {
                return null;
            }
            Trace.Trace.Write(eTraceLevel.DEBUG, "Start Destroy");

            // The root collection decides what else is removed in cascade. A null object gives
            // null, not an empty dictionary.
            return (RootCollectionFromType(xiObjectToDestroy.GetType())).DestroyItem(xiObjectToDestroy);
        }

        /// <summary>
        /// Overloaded method allowing a user to specific whether or not the ScriptCommand should be stored.
        /// </summary>
        /// <param name="xiType"></param>
        /// <param name="xiGuid"></param>
        /// <param name="xiStoreInScript"></param>
        /// <returns></returns>
        public ProjectDataObjectBase CreateObjectFromType(Type xiType, Guid xiGuid, bool xiStoreInScript)
        {
            Trace.Trace.Write(eTraceLevel.DEBUG, "Constructor");

            // Limits are checked against the current counts before anything is created. Reaching
            // the maximum refuses the new item.
            if (xiType == typeof(ActivityGroup))
            {
                if (Interface.Instance.CurrentProject.ActivityGroups.Count >= CustomSettings.Application.DataModelMaxActivityGroups)
                {
                    throw new DataModelLimitException(eDataModelItemType.ActivityGroup, eExceptionSeverity.Fatal);
                }
            }
            else if (xiType == typeof(Event))
            {
                if (Interface.Instance.CurrentProject.Events.Count >= CustomSettings.Application.DataModelMaxEvents)
                {
                    throw new DataModelLimitException(eDataModelItemType.Event, eExceptionSeverity.Fatal);
                }
            }

            ITalraBexRootCollection _collection = RootCollectionFromType(xiType);
            ProjectDataObjectBase _return = null;
            if (_collection != null)
            {
                _return = _collection.CreateItem(xiGuid);
            }

            // Recording the type and id lets the script recreate the item with the same id.
            if (xiStoreInScript)
            {
                ScriptCommand.AddCommandToList(new ScriptCommand(eScriptCommand.CreateObjectFromType, new Pair(xiType, xiGuid)));
            }

            Trace.Trace.Write(eTraceLevel.DEBUG, "Complete");
            return _return;
        }

        /// <summary>
        /// Creates a new object on the project root and stores a script command 
        /// for undo/redo purposes
        /// </summary>
        /// <param name="xiType"></param>
        /// <param name="xiGuid"></param>
        /// <returns></returns>
        public ProjectDataObjectBase CreateObjectFromType(Type xiType, Guid xiGuid)
        {
            return CreateObjectFromType(xiType, xiGuid, true);
        }

        /// <summary>
        /// This method is used in paste-related situation, whereby an object already exists
        /// either in another project, or in the active one and has been given a newly created
        /// GUID. This method adds the object to the root collection of the current project.
        /// </summary>
        /// <param name="xiObjectToAdd"></param>
        public void AddExistingItemToProject(ProjectDataObjectBase xiObjectToAdd)
        {
            Trace.Trace.Write(eTraceLevel.DEBUG, "Constructor");
            try
            {
                RootCollectionFromType(xiObjectToAdd.GetType()).Add(xiObjectToAdd);
            }
            catch (Exception _ex)
            {
                // Data model errors pass through as they are. Anything else becomes a recoverable
                // DataModelException naming the type.
                if (_ex is DataModelCorruptException || _ex is DataModelException)
                {
                    throw;
                }
                throw new DataModelException(eExceptionSeverity.Recoverable, "Failed to add object to project, " +
                                                                             xiObjectToAdd.GetType().ToString(), _ex);
            }
            // Add has already linked the parent, so only the lookup and child links are rebuilt
            // here. A pasted timeline row is then placed last.
            xiObjectToAdd.EnsureGuidInLookup(false);
            xiObjectToAdd.RecreateRelationships(); // Recreate child relationships, parent relationship already created in .Add()
            if (xiObjectToAdd is TimelineRow)
            {
                ((TimelineRow)xiObjectToAdd).MoveRowToBottom();
            }
            Trace.Trace.Write(eTraceLevel.DEBUG, "Complete");
        }

        /// <summary>
        /// This method returns a root collection from the type specified type.
        /// </summary>
        /// <param name="xiType"></param>
        /// <returns></returns>
        public ITalraBexRootCollection RootCollectionFromType(Type xiType)
        {
            Trace.Trace.Write(eTraceLevel.DEBUG, "Constructor");
            Trace.Trace.Write(eTraceLevel.DEBUG, "Complete");

            // With no project open there is no root collection, and callers get null.
            if (mCurrentProject != null)
            {
                return mCurrentProject.RootCollectionFromType(xiType);
            }
            return null;
        }

        /// <summary>
        /// This event is raised once, when the current update has completed.
        /// </summary>
        public event UpdateCompleteEvent OnUpdateComplete;

        /// <summary>
        /// This event is raised when the data has changed sufficiently to warrant a repagination of the project.
        /// Subscribing views should be optimised to ignore this event if no repagination is required.
        /// </summary>
        public event BackgroundRepaginateHandler OnBackgroundRepaginateRequired;

        /// <summary>
        /// When called, this method raises the OnBackgroundRepaginateRequired event.
        /// </summary>
        public void FireBackgroundRepaginateRequired()
        {
            if (OnBackgroundRepaginateRequired != null)
            {
                OnBackgroundRepaginateRequired();
            }
        }

        /// <summary>
        /// This property returns true if we are in the process of Loading an autosave
        /// </summary>
        public bool LoadingAutoSave
        {
            get
            {
                return mLoadingAutoSave;
            }
            set
            {
                mLoadingAutoSave = value;
            }
        }

        /// <summary>
        /// This property is true while an update is in progress. When it is cleared,
        /// the update complete callbacks are fired.
        /// </summary>
        public bool UpdatingFlag
        {
            get
            {
                return mUpdatingFlag;
            }
            set
            {
                // If we have just made a change to the updating flag, but we are also not actively search and replacing, fire the finish callback
                bool isFinishedUpdating = mUpdatingFlag && !value && !mFindReplaceFlag;
                mUpdatingFlag = value;

                if (isFinishedUpdating)
                {
                    // Fire Post Update Event
                    if (OnUpdateComplete != null)
                    {
                        OnUpdateComplete();
                        // Subscribers are dropped after one call, so each must re-register for the
                        // next update.
                        OnUpdateComplete = null;
                    }
                }

                // mWorkDone is cleared on every set. Repagination follows only when the update
                // also finished and the project changed during it.
                if (mWorkDone)
                {
                    mWorkDone = false;
                    // Still want to fire main repagination, so that changed dates are repaginated when updating
                    // resources for the first time
                    if (isFinishedUpdating)
                    {
                        if (OnBackgroundRepaginateRequired != null)
                        {
                            OnBackgroundRepaginateRequired();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method returns true if we are in a situation where we are loading the project.
        /// </summary>
        public bool LoadingProjectFlag
        {
            get
            {
                return mLoadingProjectFlag;
            }
            set
            {
                mLoadingProjectFlag = value;
            }
        }

        /// <summary>
        /// This event is raised when the project has finished loading.
        /// </summary>
        public event EventHandler LoadComplete;

        ///<summary>
        /// This event is called when the project loading event has finished.
        ///</summary>
        protected void OnLoadComplete(EventArgs e)
        {
            if (LoadComplete != null)
            {
                LoadComplete(this, e);
            }
        }

        /// <summary>
        /// This method returns true if we are in a situation where a Find and Replace is happening
        /// </summary>
        public bool FindReplaceFlag
        {
            get
            {
                return mFindReplaceFlag;
            }
            set
            {
                // If find and replace has just finished and we are not updating, fire the finish callback
                bool isFinishedUpdating = mFindReplaceFlag && !value && !mUpdatingFlag;
                mFindReplaceFlag = value;

                if (isFinishedUpdating)
                {
                    if (OnUpdateComplete != null)
                    {
                        OnUpdateComplete();
                        OnUpdateComplete = null;
                    }

                    if (OnBackgroundRepaginateRequired != null)
                    {
                        OnBackgroundRepaginateRequired();
                    }
                }
            }
        }

        /// <summary>
        /// This property indicates whether pagination of the active view is suspended.
        /// </summary>
        public bool ActiveViewPaginationSuspended
        {
            get
            {
                Trace.Trace.Write(eTraceLevel.VERBOSE, "ActiveViewPaginationSuspended.Get");

                return mActiveViewPaginationSuspended;
            }
            set
            {
                Trace.Trace.Write(eTraceLevel.BENCHMARK, "ActiveViewPaginationSuspended.Set");

                mActiveViewPaginationSuspended = value;
            }
        }

        /// <summary>
        /// This delegate type is used for background repagination callbacks
        /// </summary>
        public delegate void BackgroundRepaginateHandler();

        /// <summary>
        /// This delegate type is used for update complete callbacks
        /// </summary>
        public delegate void UpdateCompleteEvent();

        #endregion

        #region Private fields
        
        private String mCurrentFilePath;
		private String mAutoSavePath;
        public object SyncRoot = new object();

        /// <summary>
        /// This field contains the current project.
        /// </summary>
        protected Project mCurrentProject;

        /// <summary>
        /// This field is set when the project has changed, so that a repagination is fired
        /// once the update has finished.
        /// </summary>
        protected bool mWorkDone;

        /// <summary>
        /// These flags control when the update complete and repagination events are fired.
        /// </summary>
        private bool mUpdatingFlag;
        private bool mLoadingProjectFlag;
        private bool mLoadingAutoSave;
        private bool mFindReplaceFlag;
        private bool mActiveViewPaginationSuspended;

        /// <summary>
        /// This field is cleared when autosave has failed due to missing access rights.
        /// </summary>
        private bool mAutoSaveAuthorized = true;

        #endregion
    }
}
