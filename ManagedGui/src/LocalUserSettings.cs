/*
 * Works out and creates the per-user folders the application reads and writes, exposes them as
 * static paths that only this class can set, and wraps two shared Windows Forms dialogs for
 * choosing a file to open or save. SetApplicationFileListener has to run once at startup before
 * any path property is read; until then every path is null. Both dialog helpers reuse one dialog
 * instance each and reassign its filter, title and file name on every call. When no starting
 * folder is given, they fall back to EnsureInitialDirectoryIsSet. That fallback needs OsObject to
 * have been assigned, because the first call with the stored flag unset asks _osobj for the
 * documents path.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ManagedCore;

namespace ManagedGui
{
    // Class to compartmentalize individual application specific user settings
    // Add one method per dialog to ensure no potential for conflict.
    internal static class LocalUserSettings
    {
        /// <summary>
        /// One instance of each dialog lives for the whole process, so settings that are not
        /// reassigned per call, such as ShowHelp and the save prompts set in the static
        /// constructor, carry over between uses.
        /// </summary>
        private static readonly OpenFileDialog mOpenFileDialog;
        private static readonly SaveFileDialog mSaveFileDialog;
        /// <summary>
        /// Read only by EnsureInitialDirectoryIsSet and assigned through the write-only OsObject
        /// property.
        /// </summary>
        private static BelroVel.FredInterop _osobj;
        /// <summary>
        /// Backing fields for the path properties below; each is assigned only in
        /// SetApplicationFileListener and stays null before it runs.
        /// </summary>
        private static string mPvDesignerRootPath;
        private static string mPvDesignerDataPath;
        private static string mPvDesignerNextUpDataPath;
        private static string mPvDesignerDocsPath;
        private static string mPvDesignerProgramDataPath;
        private static string mPvDesignerShadeFilesPath;
        private static string mPvDesignerSmartHelpPath;
        private static string mPvDesignerEquipmentPath;
        private static string mPvDesignerLanlevioSnowLoadPath;
        private static string mPvDesignerOverlaysPath;
        private static string mPvDesignerSchematicPath;
        private static string mPvDesignerRecentClientsPath;
        private static string mPvDesignerPresetModulesPath;
        private static string mPvDesignerTempPath;
        private static string mTmyCollectionsPath;
        private static string mNextUpAnlysisSettingsPath;
        private static string mDebugLogPath;

        static LocalUserSettings()
        {
            // ShowHelp adds a Help button to both dialogs; on save, CreatePrompt asks before a
            // name that does not exist yet is accepted and OverwritePrompt asks before an existing
            // file is chosen.
            mOpenFileDialog = new OpenFileDialog { ShowHelp = true };
            mSaveFileDialog = new SaveFileDialog { ShowHelp = true, CreatePrompt = true, OverwritePrompt = true };
        }

        // Specify default save path for file(s) written by PvDesigner

        public static string PvDesignerRootPath
        {
            get { return mPvDesignerRootPath; }
            private set { mPvDesignerRootPath = value; }
        }

        /// <summary>
        /// Folder next to the entry executable; SetApplicationFileListener builds this path but
        /// does not create the folder.
        /// </summary>
        public static string PvDesignerDataPath
        {
            get { return mPvDesignerDataPath; }
            private set { mPvDesignerDataPath = value; }
        }

        public static string PvDesignerNextUpDataPath
        {
            get { return mPvDesignerNextUpDataPath; }
            private set { mPvDesignerNextUpDataPath = value; }
        }

        public static string PvDesignerOverlaysPath
        {
            get { return mPvDesignerOverlaysPath; }
            private set { mPvDesignerOverlaysPath = value; }
        }

        public static string PvDesignerDocsPath
        {
            get { return mPvDesignerDocsPath; }
            private set { mPvDesignerDocsPath = value; }
        }

        public static string PvDesignerProgramDataPath
        {
            get { return mPvDesignerProgramDataPath; }
            private set { mPvDesignerProgramDataPath = value; }
        }

        /// <summary>
        /// Holds only the bare name Equipment, not a full path, and no folder is created for it.
        /// </summary>
        public static string PvDesignerEquipmentPath
        {
            get { return mPvDesignerEquipmentPath; }
            private set { mPvDesignerEquipmentPath = value; }
        }

        public static string PvDesignerShadeFilesPath
        {
            get { return mPvDesignerShadeFilesPath; }
            private set { mPvDesignerShadeFilesPath = value; }
        }

        public static string PvDesignerSmartHelpPath
        {
            get { return mPvDesignerSmartHelpPath; }
            private set { mPvDesignerSmartHelpPath = value; }
        }

        public static string PvDesignerLanlevioSnowLoadPath
        {
            get { return mPvDesignerLanlevioSnowLoadPath; }
            private set { mPvDesignerLanlevioSnowLoadPath = value; }
        }

        public static string PvDesignerSchematicPath
        {
            get { return mPvDesignerSchematicPath; }
            private set { mPvDesignerSchematicPath = value; }
        }

        public static string PvDesignerRecentClientsPath
        {
            get { return mPvDesignerRecentClientsPath; }
            private set { mPvDesignerRecentClientsPath = value; }
        }

        /// <summary>
        /// Built under the user's Documents folder but, unlike its neighbours, never created by
        /// SetApplicationFileListener.
        /// </summary>
        public static string PvDesignerPresetModulesPath
        {
            get { return mPvDesignerPresetModulesPath; }
            private set { mPvDesignerPresetModulesPath = value; }
        }

        public static string PvDesignerTempPath
        {
            get { return mPvDesignerTempPath; }
            private set { mPvDesignerTempPath = value; }
        }

        /// <summary>
        /// Holds only the relative name TmyCollections; nothing is created for it.
        /// </summary>
        public static string TmyCollectionsPath
        {
            get { return mTmyCollectionsPath; }
            private set { mTmyCollectionsPath = value; }
        }

        public static string NextUpAnalysisSettingsPath
        {
            get { return mNextUpAnlysisSettingsPath; }
            private set { mNextUpAnlysisSettingsPath = value; }
        }

        /// <summary>
        /// Also handed to Logger.LogFilesPath at the end of SetApplicationFileListener, so the
        /// logger writes into this folder.
        /// </summary>
        public static string DebugLogPath
        {
            get { return mDebugLogPath; }
            private set { mDebugLogPath = value; }
        }

        public static string DebugLogTail
        {
            get
            {
                // Produces the form \<root>\PvLog.txt from PvDesignerRootPath, so it is only
                // meaningful after SetApplicationFileListener has run.
                string debugLogTail = string.Empty;

                debugLogTail += string.Format(@"\{0}\PvLog.txt", PvDesignerRootPath);
                return debugLogTail;
            }
        }

        public static BelroVel.FredInterop OsObject
        {
            // Write-only; it must be set before a dialog is opened without an initial directory
            // while the stored flag is still unset.
            set { _osobj = value; }
        }

        #region One method per control requiring local user space storage

        /// <summary>
        /// Assigns every path property in dependency order, building each child folder from a
        /// parent assigned just before it and calling Directory.CreateDirectory only when the
        /// folder is missing. Four roots are used: the entry assembly's folder, the user's roaming
        /// application-data folder, the user's Personal (Documents) folder, and the system temp
        /// folder for overlays. It also pushes the equipment debug flag and the log folder to other
        /// components, so it should run once, early, before dialogs or logging are used.
        /// </summary>
        public static void SetApplicationFileListener()
        {
            // GetEntryAssembly gives the executable that started the process, so the root is the
            // program's own folder rather than the current working directory.
            System.Reflection.Assembly assm = System.Reflection.Assembly.GetEntryAssembly();

            PvDesignerRootPath = Path.GetDirectoryName(assm.Location);
            PvDesignerDataPath = PvDesignerRootPath + @"\Data";
            PvDesignerProgramDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Lanlevio\PV Designer";

            if (!Directory.Exists(PvDesignerProgramDataPath))
                Directory.CreateDirectory(PvDesignerProgramDataPath);

            // NextUp and its ShadeFiles and AnalysisSettings subfolders sit under the
            // application-data folder, so each has to be assigned after PvDesignerProgramDataPath.
            PvDesignerNextUpDataPath = PvDesignerProgramDataPath + @"\NextUp";

            if (!Directory.Exists(PvDesignerNextUpDataPath))
                Directory.CreateDirectory(PvDesignerNextUpDataPath);

            PvDesignerShadeFilesPath = PvDesignerNextUpDataPath + @"\ShadeFiles";

            if (!Directory.Exists(PvDesignerShadeFilesPath))
                Directory.CreateDirectory(PvDesignerShadeFilesPath);

            NextUpAnalysisSettingsPath = PvDesignerNextUpDataPath + @"\AnalysisSettings";

            if (!Directory.Exists(NextUpAnalysisSettingsPath))
                Directory.CreateDirectory(NextUpAnalysisSettingsPath);

            TmyCollectionsPath = @"TmyCollections";

            // This folder sits directly under application data, beside PvDesignerProgramDataPath
            // rather than inside it.
            PvDesignerSchematicPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\SolarDesign";

            if (!Directory.Exists(PvDesignerSchematicPath))
                Directory.CreateDirectory(PvDesignerSchematicPath);

            PvDesignerEquipmentPath = @"Equipment";
            // Reads GuiRootViewModel.Instance, so the root view model must already exist when this
            // method is called.
            Lanlevio.Equipment.EquipmentName.SetDebugMode(ManagedGui.ViewModels.GuiRootViewModel.Instance.EquipmentDataBaseDebugMode);

            PvDesignerTempPath = Path.GetTempPath();
            PvDesignerOverlaysPath = PvDesignerTempPath + @"\Overlays";

            if (!Directory.Exists(PvDesignerOverlaysPath))
                Directory.CreateDirectory(PvDesignerOverlaysPath);

            // Five folders under the user's Documents folder; all except
            // PvDesignerPresetModulesPath are created below.
            PvDesignerPresetModulesPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Lanlevio\Preset Modules";
            PvDesignerSmartHelpPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Lanlevio\SmartHelp";
            PvDesignerDocsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\PV Solutions\PV Designer";
            PvDesignerLanlevioSnowLoadPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Lanlevio\Load Ratings";
            PvDesignerRecentClientsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Lanlevio\Recently Accessed Client Files";

            // Write debug log to the documents folder
            DebugLogPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Lanlevio\PV Designer";

            // Create folder if folder does not exist
            if (!Directory.Exists(PvDesignerDocsPath))
                Directory.CreateDirectory(PvDesignerDocsPath);

            if (!Directory.Exists(PvDesignerSmartHelpPath))
                Directory.CreateDirectory(PvDesignerSmartHelpPath);

            if (!Directory.Exists(PvDesignerLanlevioSnowLoadPath))
                Directory.CreateDirectory(PvDesignerLanlevioSnowLoadPath);

            if (!Directory.Exists(PvDesignerRecentClientsPath))
                Directory.CreateDirectory(PvDesignerRecentClientsPath);

            if (!Directory.Exists(DebugLogPath))
                Directory.CreateDirectory(DebugLogPath);

            // Set path for PvLog folder in LocalUserSetting object to pass to Logger class
            Logger.LogFilesPath = DebugLogPath;
        }
        /// <summary>
        /// Overload with no initial directory, so the starting folder comes from
        /// EnsureInitialDirectoryIsSet.
        /// </summary>
        public static bool GetOpenFileNameFromUser(string title, string acceptedFlags, ref string filename,
                    string filterFilenameTo)
        {
            return GetOpenFileNameFromUser(title, acceptedFlags, ref filename, filterFilenameTo, null);
        }
        public static bool GetOpenFileNameFromUser(string title, string acceptedFlags, ref string filename,
            string filterFilenameTo, string initialDirectory)
        {
            // Reuses the shared dialog; the caller-controlled properties are reassigned below,
            // overwriting values left by a previous call.
            OpenFileDialog dlg = mOpenFileDialog;

            if (!string.IsNullOrEmpty(initialDirectory))
            {
                dlg.InitialDirectory = initialDirectory;
            }
            else
            {
                // Gives the documents path only while the stored flag is unset; after that it
                // gives an empty string, which leaves the choice of starting folder to the dialog.
                dlg.InitialDirectory = EnsureInitialDirectoryIsSet();
            }

            dlg.Filter = acceptedFlags;
            // FilterIndex is 1-based, so the first entry of acceptedFlags is always preselected.
            dlg.FilterIndex = 1;
            // The dialog is told not to check existence; the method checks it after the dialog
            // closes and reports a missing file in its own localized message.
            dlg.CheckFileExists = false;
            dlg.Title = title;
            // filterFilenameTo preloads the file name box.
            dlg.FileName = filterFilenameTo;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // filename changes only on OK; on cancel the caller's value is left as it was.
                filename = dlg.FileName;
            }
            else
            {
                return false;
            }

            // Only the part after the last backslash is shown: for C:\a\b.txt LastIndexOf gives 4,
            // index is 5, cnt is 10 - 5 = 5, so temp is b.txt; with no backslash LastIndexOf gives
            // -1 and the whole name is used. The caller's filename already holds the chosen path
            // even though false is returned.
            if (!File.Exists(filename))
            {
                int index = filename.LastIndexOf(@"\") + 1;
                int cnt = filename.Length - index;
                string temp = filename.Substring(index, cnt);
                string msg = ManagedLocale.Locale.FormatString("File {0} does not exist", temp);

                MessageBox.Show(msg, ManagedLocale.Locale.LoadString("Gui.SharedMessage.MessageboxCaption"), MessageBox.ButtonStyle.Ok, MessageBox.MessageBoxIcon.Information);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Overload with no initial directory, falling back to EnsureInitialDirectoryIsSet as in
        /// the open case.
        /// </summary>
        public static bool GetSaveFileNameFromUser(string title, string acceptedFlags, ref string filename,
                    string filterFilenameTo)
        {
            return GetSaveFileNameFromUser(title, acceptedFlags, ref filename, filterFilenameTo, null);
        }
        public static bool GetSaveFileNameFromUser(string title, string acceptedFlags, ref string filename,
            string filterFilenameTo, string initialDirectory)
        {
            SaveFileDialog dlg = mSaveFileDialog;

            if (!string.IsNullOrEmpty(initialDirectory))
            {
                dlg.InitialDirectory = initialDirectory;
            }
            else
            {
                dlg.InitialDirectory = EnsureInitialDirectoryIsSet();
            }

            dlg.Filter = acceptedFlags;
            dlg.FilterIndex = 1;
            // Existence is not required, so the user can name a new file; CreatePrompt from the
            // static constructor still asks before such a name is accepted.
            dlg.CheckFileExists = false;
            dlg.Title = title;
            dlg.FileName = filterFilenameTo;

            // On cancel filename keeps its previous value.
            if (dlg.ShowDialog() == DialogResult.OK)
                filename = dlg.FileName;
            else
                return false;

            // An existing file is checked for write access right after the user confirms and is
            // left in place for the caller to overwrite; if the check fails, false is returned.
            if (File.Exists(filename))
            {
                try
                {
                    // FileMode.Open with write access neither creates nor truncates the file, and
                    // the empty using block closes the handle at once.
                    using (File.Open(filename, FileMode.Open, FileAccess.Write)) { }
                }
                catch (Exception)
                {
                    // Any exception from the open, not only a permission error, leads to this
                    // message and a false result.
                    MessageBox.Show(ManagedLocale.Locale.FormatString("You do not have permission to overwrite this file.{0}{0}{1}", Environment.NewLine, filename),
                    ManagedLocale.Locale.LoadString("Gui.SharedMessage.ErrorAlertCaption"), MessageBox.MessageBoxIcon.Error);
                    return false;
                }
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Reads a nullable flag: null means it has never been stored, so it is saved as true and
        /// the documents path from _osobj is returned; any stored value, true or false, gives an
        /// empty string, so only the first call after the flag is cleared starts in that folder.
        /// </summary>
        private static string EnsureInitialDirectoryIsSet()
        {
            if (ApplicationSettings.Instance.GetValueBool(ApplicationSettings.InitialDirectorySet) == null)
            {
                ApplicationSettings.Instance.SetValue(ApplicationSettings.InitialDirectorySet, true);
                return _osobj.GetPvDesignerDocsPaths();
            }
            return string.Empty;
        }
    }
}
