using System;
using System.IO;
using System.Reflection;
using System.Windows;

namespace ManagedGui
{
    /// <summary>
    /// The program's folders: where it is installed, its per-user data, the documents folder.
    /// Folders that callers join file names to directly end with a separator.
    /// </summary>
    public static class MgPath
    {
        /// <summary>
        /// The folder the program's assemblies are installed in.
        /// </summary>
        public static string DesignerDirectory
        {
            get { return Path.GetDirectoryName(typeof(MgPath).Assembly.Location); }
        }

        /// <summary>
        /// The per-user data folder (the same folder as LocalUserSettings.PvDesignerProgramDataPath),
        /// created when missing.
        /// </summary>
        public static string ApplicationDataDir
        {
            get
            {
                string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Lanlevio", "PV Designer");
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
                return dir + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// The equipment database shipped with the installation (LocalUserSettings.PvDesignerDataPath).
        /// </summary>
        public static string DefaultModuleDatabaseDir
        {
            get { return Path.Combine(DesignerDirectory, "Data"); }
        }

        public static string MyDocuments
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.Personal); }
        }

        /// <summary>
        /// Where the DoCommand test scripts are generated and read from.
        /// </summary>
        public static string ScriptsDir
        {
            get
            {
                string dir = Path.Combine(ApplicationDataDir, "Scripts");
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>
        /// The help document installed beside the program.
        /// </summary>
        public static string InstallHelpPath
        {
            get { return Path.Combine(DesignerDirectory, "Help", "Help.pdf"); }
        }
    }

    /// <summary>
    /// Folder the equipment database updates are downloaded into.
    /// </summary>
    public static class LanlevioPath
    {
        public static string Get()
        {
            return MgPath.ApplicationDataDir;
        }
    }

    /// <summary>
    /// Folder the result CSV files are written to.
    /// </summary>
    public static class PVPathSystem
    {
        public static string ResultPath()
        {
            string dir = Path.Combine(MgPath.ApplicationDataDir, "Results");
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            return dir + Path.DirectorySeparatorChar;
        }
    }

    /// <summary>
    /// Folder the PDF report is offered in first.
    /// </summary>
    public static class ReportExportFolder
    {
        public static string GetDefaultFolder()
        {
            return MgPath.MyDocuments;
        }
    }

    /// <summary>
    /// Folder the debug output files are written to (LocalUserSettings.DebugLogPath).
    /// </summary>
    public static class Logging
    {
        public static string FolderLogging
        {
            get
            {
                string dir = LocalUserSettings.DebugLogPath ?? MgPath.ApplicationDataDir;
                return dir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? dir : dir + Path.DirectorySeparatorChar;
            }
        }
    }

    /// <summary>
    /// Called when the layout area is made. The tree holds nothing about what a pre-release build
    /// marked here, so it does nothing.
    /// </summary>
    public static class PreVersionWatermark
    {
        public static void Check()
        {
        }
    }

    /// <summary>
    /// The drag-and-drop format of a skyline dragged from the skyline list onto the layout plane:
    /// the list item's name, dragged as text.
    /// </summary>
    public static class SkyShadeDisplay
    {
        public static readonly string SourceFormat = DataFormats.StringFormat;
    }

    public static class VersionInfo
    {
        public static string GetExecutableFolder()
        {
            Assembly entry = Assembly.GetEntryAssembly() ?? typeof(VersionInfo).Assembly;
            return Path.GetDirectoryName(entry.Location);
        }
    }

    /// <summary>
    /// Keys of the string table used by the inverter tree.
    /// </summary>
    public static class ResourceUids
    {
        public const string InverterIndexNameText = "InverterIndexNameText";
        public const string InverterIndexNameNotInSimulationText = "InverterIndexNameNotInSimulationText";
        public const string NotApplicableTextId = "NotApplicableTextId";
        public const string NotInCalculation = "NotInCalculation";
    }

    public static class Constants
    {
        /// <summary>
        /// Decimals shown for kW values.
        /// </summary>
        public const int RoundingIntKW = 0;
    }

    /// <summary>
    /// The two looks of a no-module area: as drawn, and highlighted.
    /// </summary>
    public enum NoModuleAreaStyle
    {
        Default,
        Highlighted
    }

    /// <summary>
    /// A mouse position over the layout editor: where it is on the editor (GUI units) and on the
    /// layout plane.
    /// </summary>
    public class MousePowerPosition
    {
        public Point PointOnGui;
        public Point PointOnLayoutPlane;

        public MousePowerPosition Clone()
        {
            return new MousePowerPosition { PointOnGui = PointOnGui, PointOnLayoutPlane = PointOnLayoutPlane };
        }
    }

    public partial class App : Application
    {
        /// <summary>
        /// Names of the files the program offers in its file dialogs.
        /// </summary>
        public static class FileFilterExtension
        {
            public const string ScenariosZip = "*" + ManagedCore.Scenario.SCENARIO_FILE_ID;
        }
    }
}

namespace ManagedCore
{
    /// <summary>
    /// The user's settings file, kept in isolated storage by ApplicationSettings.
    /// </summary>
    public static class ConfigurationEnvironment
    {
        public const string UserConfigurationFile = "UserConfiguration.xml";
    }
}

namespace GuiStartup
{
    /// <summary>
    /// Run by windows that can be opened before the GUI root has set the user's folders.
    /// </summary>
    public static class StartupHooks
    {
        public static void Initialize()
        {
            if (ManagedGui.LocalUserSettings.PvDesignerDocsPath == null && ManagedGui.ViewModels.GuiRootViewModel.Instance != null)
                ManagedGui.LocalUserSettings.SetApplicationFileListener();
        }
    }
}
