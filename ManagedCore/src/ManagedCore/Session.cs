/*
 * Keeps the settings of one session directory (temperature limits, weather data and client
 * address) and owns a ScenarioManager holding the scenarios loaded from that directory. The
 * directory constructor lists the scenario files, sorts them oldest first and passes each through
 * DeserializeScenario. That method has VersionIsValid upgrade or reject the file before
 * Scenario.Deserialize and registration. DeserializeSession first upgrades the weather data
 * version in a saved session XML, then reads it into a throwaway prototype and copies its values
 * onto a Session built from the directory. The static Instance holds the current session:
 * replacing it saves and disposes the old one, raises SessionInstanceChanged and starts the new
 * one's simulators. Changing the temperatures or weather data marks every scenario simulator
 * dirty.
 */
namespace ManagedCore
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Xml.Linq;
    using System.Xml.Serialization;
    using ManagedLocale;
    using ManagedCore.Weather.WeatherDataReader;

    using BelroVel;
    using PvEngineInterface;

    /// <summary>
    /// Session class
    /// </summary>
    public class Session : MgSession
    {
        /// <summary>
        /// Inclusive lower bound checked by TemperatureIsValid, and the default MinTemperature of
        /// every new session.
        /// </summary>
        public const double MIN_TEMP_LIMIT = -40;
        /// <summary>
        /// Inclusive upper bound checked by TemperatureIsValid, and the default MaxTemperature of
        /// every new session.
        /// </summary>
        public const double MAX_TEMP_LIMIT = 55;
        /// <summary>
        /// Name of the file inside the session directory that the Instance and WeatherData setters
        /// overwrite with the serialized session.
        /// </summary>
        public const string SESSION_FILENAME = "Session.xml";
        /// <summary>
        /// Shared fallback returned by WeatherDataOrDefault when a session has no weather data of
        /// its own; it is filled once by the static constructor.
        /// </summary>
        public static WeatherData NoWeatherData;

        /// <summary>
        /// Runs once before Session is first used, so any failure while loading the fallback
        /// weather makes the whole type unusable for the rest of the process.
        /// </summary>
        static Session()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ManagedCore.Weather.WeatherDataReader.WeatherData));
            Assembly assembly = typeof(Session).Assembly;
            // The component path names this assembly, so the resource is read from the assembly
            // that contains Session; the next line appends ".xml" to it.
            string resourceAddress = string.Format(@"/{0};component/Resources/none.RCoreClimate", assembly.GetName().Name);
            Uri target = new Uri(resourceAddress + @".xml", UriKind.Relative);
            Stream stream = System.Windows.Application.GetResourceStream(target).Stream;
            using (StreamReader reader = new StreamReader(stream))
                NoWeatherData = (ManagedCore.Weather.WeatherDataReader.WeatherData)serializer.Deserialize(reader);
        }

        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        public Session()
        {
            // Used by XmlSerializer, which needs a public parameterless constructor; no
            // ScenarioManager is created here, which is why the property setters check it for
            // null.
            mClientAddress = new Address();
            mMaxTemperature = MAX_TEMP_LIMIT;
            mMinTemperature = MIN_TEMP_LIMIT;
            mVersion = new Version(1, 0);
        }

        /// <summary>
        /// Opens an existing directory without the new-session warning.
        /// </summary>
        public Session(string sessionName, string dir)
            : this(sessionName, dir, false)
        {
        }

        public Session(string sessionName, string dir, bool isNewSession)
            : base(sessionName, dir)
        {
            mClientAddress = new Address();
            mMaxTemperature = MAX_TEMP_LIMIT;
            mMinTemperature = MIN_TEMP_LIMIT;
            mVersion = new Version(1, 0);

            Logger.WriteLine("+Session::ctor");

            // Must be created before any scenario is read, because DeserializeScenario registers
            // every scenario into this manager.
            mScenarioManager = new ScenarioManager(this);

            // The names come back without the directory, so full paths are built below before
            // creation times can be read.
            List<string> filenames = GetScenarioFileNames();

            // Only warns; the scenarios already in the folder are still loaded.
            if (isNewSession && filenames.Count != 0)
            {   // The directory is not empty ... this may not be a good idea ...
                MessageBox.Show(Locale.LoadString("InitializedFolderQuestion"), Locale.LoadString("Warning"), MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            // The scenario list has to be in order of creation time to take into account the load impacts.
            List<string> filePaths = new List<string>();
            string dirName = GetSessionDir();

            foreach(string filename in filenames)
            {
                filePaths.Add(dirName + @"\" + filename);
            }

            // Ascending creation time, so the oldest scenario is registered first.
            filePaths.Sort(new Comparison<string>(CompareFilesByCreationDate));

            foreach (string path in filePaths)
            {
                // A file that fails is reported inside DeserializeScenario and skipped, so one bad
                // file does not stop the others from loading.
                DeserializeScenario(path);
            }

            Logger.WriteLine("-Session::ctor");
        }
        #endregion

        #region Version
        /// <summary>
        /// Gets and sets the version number
        /// </summary>
        public string Version
        {
            get
            {
                // Serialized as a string because the Version field itself is private; a new
                // session reports "1.0".
                return mVersion.ToString();
            }

            set
            {
                // Version(string) needs at least major and minor parts, so a value such as "1"
                // throws here during deserialization.
                mVersion = new Version(value);
            }
        }
        #endregion


        public double MinTemperature
        {
            get
            {
                return mMinTemperature;
            }

            // Not checked against TemperatureIsValid, and the scenarios are marked dirty even when
            // the value does not change.
            set
            {
                mMinTemperature = value;

                // ScenarioManager is null for a session made by the parameterless constructor
                // (such as one XmlSerializer is filling) and after Dispose; then only the value is
                // stored.
                if (ScenarioManager != null && ScenarioManager.Scenarios != null)
                {
                    foreach (Scenario s in ScenarioManager.Scenarios)
                    {
                        // The Suspender is disposed when the using block ends, so SetSystemDirty
                        // runs while that simulator is held suspended.
                        using (new ScenarioSimulator.Suspender(s.Simulator))
                        {
                            s.Simulator.SetSystemDirty();
                        }
                    }
                }
            }
        }

        public double MaxTemperature
        {
            get
            {
                return mMaxTemperature;
            }

            set
            {
                // Same rules as MinTemperature: no range check, and every scenario is marked dirty
                // on each assignment.
                mMaxTemperature = value;

                if (ScenarioManager != null && ScenarioManager.Scenarios != null)
                {
                    foreach (Scenario s in ScenarioManager.Scenarios)
                    {
                        using (new ScenarioSimulator.Suspender(s.Simulator))
                        {
                            s.Simulator.SetSystemDirty();
                        }
                    }
                }
            }
        }

        public WeatherData WeatherDataOrDefault
        {
            get
            {
                // Lets the hourly weather getters work on a session with no weather data assigned.
                if (mWeatherData == null)
                {
                    return NoWeatherData;
                }
                else
                {
                    return mWeatherData;
                }
            }
        }
        public WeatherData WeatherData
        {
            get
            {
                return mWeatherData;
            }

            set
            {
                // Assigning the same reference again does nothing, so no scenario is marked dirty
                // and nothing is saved.
                if (mWeatherData != value)
                {
                    mWeatherData = value;

                    if (ScenarioManager != null && ScenarioManager.Scenarios != null)
                    {
                        foreach (Scenario s in ScenarioManager.Scenarios)
                        {
                            using (new ScenarioSimulator.Suspender(s.Simulator))
                            {
                                // Uses SetEverythingDirty, not SetSystemDirty as the temperature
                                // setters do.
                                s.Simulator.SetEverythingDirty();
                            }
                        }
                    }

                    // Saves the current Instance, which is this object only when this session is
                    // the current instance; while DeserializeSession fills a new session, it is
                    // the previous Instance that gets written.
                    if (mInstance != null)
                    {
                        string filename = string.Format(@"{0}\{1}", mInstance.GetSessionDir(), SESSION_FILENAME);
                        mInstance.Serialize(filename);
                    }
                }
            }
        }

        public Address ClientAddress
        {
            get
            {
                return mClientAddress;
            }
            set
            {
                mClientAddress = value;
            }
        }

        /// <summary>
        /// Excluded from serialization and read again from the directory on every access.
        /// </summary>
        [XmlIgnore]
        public List<string> SkylineFileNames
        {
            get
            {
                return GetSkylineFileNames();
            }
        }

        [XmlIgnore]
        public static Session Instance
        {
            get
            {
                return mInstance;
            }

            // Order matters: the old session is saved while it still holds its manager, then
            // disposed, and only then do listeners and simulators see the new value.
            set
            {
                if (mInstance != null)
                {
                    string filename = string.Format(@"{0}\{1}", mInstance.GetSessionDir(), SESSION_FILENAME);
                    mInstance.Serialize(filename);

                    mInstance.Dispose();
                }

                mInstance = value;

                if (SessionInstanceChanged != null)
                {
                    // Listeners are also called with null when the instance is cleared.
                    SessionInstanceChanged(mInstance);
                }

                if (mInstance != null)
                {
                    // The new value must have a ScenarioManager, meaning it came from a directory
                    // constructor and has not been disposed; otherwise this loop throws.
                    foreach (Scenario s in mInstance.mScenarioManager.Scenarios)
                    {
                        s.Simulator.StartSimulator();
                    }
                }
            }
        }

        /// <summary>
        /// Gets the scenario manager
        /// </summary>
        [XmlIgnore]
        public ScenarioManager ScenarioManager
        {
            get
            {
                return mScenarioManager;
            }
        }

        #region methods
        #region TemperatureIsValid(double temperature)
        /// <summary>
        /// Returns true if the given temperature is valid
        /// </summary>
        /// <param name="temperature">temperature</param>
        /// <returns>true if the given temperature is valid</returns>
        public static bool TemperatureIsValid(double temperature)
        {
            // Both ends count as valid: -40 and 55 pass, 55.1 does not.
            return temperature >= MIN_TEMP_LIMIT && temperature <= MAX_TEMP_LIMIT;
        }
        #endregion

        #region Serialize(string fileName)
        /// <summary>
        /// Serialize to the specified file
        /// </summary>
        /// <param name="fileName">file to serialize to</param>
        private void Serialize(string fileName)
        {
            // StreamWriter replaces any existing file, so the previous Session.xml is overwritten.
            XmlSerializer serializer = new XmlSerializer(typeof(Session));
            TextWriter writer = new StreamWriter(fileName);
            serializer.Serialize(writer, this);
            writer.Close();
        }
        #endregion

        #region Upgrade from 1.0.0.0 to 1.0.1.0(0)
        /// <summary>
        /// For each TemperatureCurve table without a DayOfYear value it adds 2007, then stamps the
        /// WeatherData version as "1.1"; a missing element anywhere along these paths throws.
        /// </summary>
        private static void UpgradeWeatherDataFromMav1Miv0ToMav1Miv1(XDocument document)
        {
            Logger.WriteLine("+UpgradeWeatherDataFromMav1Miv0ToMav1Miv1");

            XElement elemTempCurves = document.Element("Session").Element("ScenarioManager").Element("TemperatureCurves");
            IEnumerable<XElement> elements = elemTempCurves.Elements("TemperatureCurve");
            foreach (XElement x in elements)
            {
                XElement elemValues = x.Element("Table").Element("Values");

                if (elemValues.Element("DayOfYear") == null)
                {
                    elemValues.Add(new XElement("DayOfYear", 2007));
                }
            }

            document.Element("Session").Element("WeatherData").Element("Version").Value = string.Format("{0}.{1}", 1, 1);

            Logger.WriteLine("-UpgradeWeatherDataFromMav1Miv0ToMav1Miv1");
        }

        /// <summary>
        /// Updates the session's version number
        /// </summary>
        /// <param name="document">the document containing the session</param>
        /// <param name="versionInFile">version number in the session</param>
        public static void UpgradeWeatherData(XDocument document, Version versionInFile)
        {
            Logger.WriteLine("+UpgradeWeatherData");

            // Any version up to 1.0, such as 0.9, is converted and then treated as 1.1.
            if (versionInFile <= new Version(1, 0))
            {
                UpgradeWeatherDataFromMav1Miv0ToMav1Miv1(document);
                versionInFile = new Version(1, 1);
            }

            // Only 1.1 is accepted after the step above; "1.0.1" (above 1.0 but not equal to 1.1)
            // ends here with an exception.
            if (versionInFile != new Version(1, 1))
            {
                throw new InvalidDataException("UpgradeWeatherData failed");
            }

            Logger.WriteLine("-UpgradeWeatherData");
        }
        #endregion

        // This method doesn't delete the file, it tries to fix and update it if possible.
        private static bool UpgradeSessionIfNeeded(string filename)
        {
            Logger.WriteLine("+UpgradeSessionIfNeeded");

            try
            {
                XDocument document = XDocument.Load(filename);

                XElement elem = document.Element("Session").Element("WeatherData");
                if (elem == null)
                {
                    Logger.WriteLine("-UpgradeSessionIfNeeded");
                    return true;
                }

                // Version compares its components, so a file holding "1.1.0" counts as newer than
                // 1.1 and is rejected below.
                Version versionInFile = new Version(elem.Element("Version").Value);
                Version currentVersion = new Version(1, 1);

                if (versionInFile > currentVersion)
                {
                    MessageBox.Show(Locale.LoadString("SessionUpgradeHigherVersionHintText"), Locale.LoadString("SessionUpgradeErrorHintTitle"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    Logger.WriteLine("-UpgradeSessionIfNeeded");
                    return false;
                }

                if (versionInFile < currentVersion)
                {
                    UpgradeWeatherData(document, versionInFile);
                    // Saved before returning, so DeserializeSession then reads the upgraded
                    // content from the same file.
                    document.Save(filename);
                }

            }
            catch (Exception e)
            {
                MessageBox.Show(Locale.FormatString("ScenarioErrorUpgradingHintText", Locale.FormatString("SaveElementHintFilenameFormatString", filename), e.Message), Locale.LoadString("ScenarioErrorUpgradingHintTitle"), MessageBoxButton.OK, MessageBoxImage.Hand);
                Logger.WriteLine(string.Format(@"-UpgradeSessionIfNeeded: {0}", e.Message));
                return false;
            }

            Logger.WriteLine("-UpgradeSessionIfNeeded");
            return true;
        }

        /// <summary>
        /// Gets a serialized session from a file
        /// </summary>
        /// <param name="seralizedSessionFileName">file containing the session</param>
        /// <param name="sessionName">the name of the session</param>
        /// <returns>the instance of the serialized session</returns>
        public static Session DeserializeSession(string seralizedSessionFileName, string sessionName)
        {
            Logger.WriteLine("+Session::DeserializeSession");
            TextReader reader = null;
            Session session = null;

            try
            {
                Logger.WriteLine($"Deserializing [{seralizedSessionFileName}]");

                // Caught below along with every other error, so a missing file also gives null.
                if (!File.Exists(seralizedSessionFileName))
                {
                    throw new FileNotFoundException();
                }

                if (!UpgradeSessionIfNeeded(seralizedSessionFileName))
                {
                    Logger.WriteLine("-Session::DeserializeSession");
                    throw new ApplicationException("Upgrade had issues");
                }

                reader = new StreamReader(seralizedSessionFileName);
                XmlSerializer serializer = new XmlSerializer(typeof(Session));
                // The prototype has no ScenarioManager; only its plain values are copied to a
                // session that loads its scenarios from the file's directory.
                Session protoSession = serializer.Deserialize(reader) as Session;


                // The initializer runs the property setters, so the loaded scenarios are marked
                // dirty; the WeatherData setter also saves the current Instance if the copied
                // weather data is not null.
                session = new Session(sessionName, Path.GetDirectoryName(seralizedSessionFileName))
                {
                    WeatherData = protoSession.WeatherData,
                    MinTemperature = protoSession.MinTemperature,
                    MaxTemperature = protoSession.MaxTemperature
                };

                // A file without an address keeps the empty Address made by the constructor.
                if (protoSession.ClientAddress != null)
                {
                    session.ClientAddress = protoSession.ClientAddress;
                }

                protoSession = session;

                // Warns only when there are scenarios for the missing weather data to affect.
                if (protoSession.WeatherData == null && protoSession.ScenarioManager.Scenarios.Count > 0)
                {
                    MessageBox.Show(Locale.LoadString("NoWeatherDataAssignedHintText"), Locale.LoadString("Warning"), MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLine(string.Format(@"Error deserializing: {0}", e.Message));
                session = null;
            }
            finally
            {
                // Runs on success and on error, so the session file is released either way.
                if (reader != null)
                {
                    reader.Close();
                }
            }

            Logger.WriteLine("-Session::DeserializeSession");
            return session;
        }

        /// <summary>
        /// Raised only by the Instance setter, with the new value, which may be null.
        /// </summary>
        public static event SessionInstanceChangedHandler SessionInstanceChanged;
        public delegate void SessionInstanceChangedHandler(Session newSession);

		public MgSunYear<ISunDayInsolationIntervalItem> GetHourlyInsolation(double azimuth, double tilt, ModuleTrackingMode mode, double trackingLimit)
		{
			// Passes this session to the weather source and falls back to NoWeatherData when none
			// is set; the next two getters follow the same rule.
			return WeatherDataOrDefault.GetHourlyInsolation(this, azimuth, tilt, mode, trackingLimit);
		}

		public MgSunYear<float> GetHourlyTemperature()
		{
			return WeatherDataOrDefault.GetHourlyTemperature(this);
		}

		public MgSunYear<float> GetHourlyWindSpeed()
		{
			return WeatherDataOrDefault.GetHourlyWindSpeed(this);
		}

        /// <summary>
        /// Succeeds only when every skyline in the session has the same tracking mode, azimuth and
        /// tilt, and also the same tracking limit in Horizontal mode; the outputs stay NaN whenever
        /// it returns false.
        /// </summary>
        public bool InheritAzimuthAndTiltFromSkylines(out float outAzimuth, out float outTilt)
        {
            // Set first, so even an early return or exception leaves both outputs defined as NaN.
            outAzimuth = outTilt = float.NaN;

            try
            {
                List<string> skylineFileNames = GetSkylineFileNames();
                if (skylineFileNames.Count <= 0)
                {
                    return false;
                }
                float azimuth = float.NaN;
                float tilt = float.NaN;
                float trackingLimit = float.NaN;
                SkylineTrackingMode mode = SkylineTrackingMode.Unknown;

                foreach (string filename in skylineFileNames)
                {
                    // An exception from opening any skyline is caught below and turns the whole
                    // check into false.
                    MgSkyline s = OpenSkyline(filename);

                    // The first skyline fixes the mode; Global is rejected at once, and any later
                    // skyline with a different mode ends the check.
                    if (mode == SkylineTrackingMode.Unknown)
                    {
                        mode = (SkylineTrackingMode)s.TrackingMode;
                        if (mode == SkylineTrackingMode.Global)
                        {
                            return false;
                        }
                    }
                    else if ((int)mode != s.TrackingMode)
                    {
                        return false;
                    }

                    // NaN marks "not yet seen": two Fixed skylines with azimuth 180 and tilt 30
                    // give true with 180 and 30, but a second tilt of 25 gives false.
                    if (float.IsNaN(azimuth))
                    {
                        azimuth = s.Azimuth;
                    }
                    else if (azimuth != s.Azimuth)
                    {
                        return false;
                    }

                    if (float.IsNaN(tilt))
                    {
                        tilt = s.Tilt;
                    }
                    else if (tilt != s.Tilt)
                    {
                        return false;
                    }

                    if (mode == SkylineTrackingMode.Horizontal)
                    {
                        if (float.IsNaN(trackingLimit))
                        {
                            trackingLimit = s.TrackingLimit;
                        }
                        else if (mode == SkylineTrackingMode.Horizontal && trackingLimit != s.TrackingLimit)
                        {
                            return false;
                        }
                    }
                }

                // Both values stay NaN only if every skyline reported NaN, and that case is
                // refused.
                if (float.IsNaN(azimuth) || float.IsNaN(tilt))
                {
                    return false;
                }

                outAzimuth = azimuth;
                outTilt = tilt;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// True when the scenario file path (as Scenario.GetSerializeFilename builds it) would be
        /// shorter than 260 characters. For example, a 200-character session directory leaves room
        /// for a name of at most 47 characters.
        /// </summary>
        public bool ScenarioPathFileLengthValid(string scenarioName)
        {
            string fileDir = GetSessionDir();
            // Built the same way as the scenario's own file path, so the test below matches the
            // file that Serialize will write.
            string filePath = fileDir + Locale.PathSeparator + scenarioName + Scenario.SCENARIO_FILE_ID;
            if (filePath.Length < 260)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Result of Import; the scenario output is null for every value except Success.
        /// </summary>
        public enum ImportStatus { InvalidVersion, InvalidFile, FilenameError, Success };

        /// <summary>
        /// The numbers match the integer TrackingMode of MgSkyline, which the skyline check casts
        /// to this type.
        /// </summary>
        private enum SkylineTrackingMode
        {
            Unknown = -1,
            Fixed = 0,
            Horizontal = 1,
            Global = 2
        }
        #endregion

        #region helper methods
        /// <summary>
        /// Orders oldest first for List.Sort; both arguments must be full paths.
        /// </summary>
        private static int CompareFilesByCreationDate(string filename1, string filename2)
        {
            DateTime dt1 = File.GetCreationTime(filename1);
            DateTime dt2 = File.GetCreationTime(filename2);

            return dt1.CompareTo(dt2);
        }

        /// <summary>
        /// Accepts scenario format 1.3 as is, upgrades older files in place and refuses newer ones;
        /// on any error it can delete the file, so a later load no longer sees it.
        /// </summary>
        private static bool VersionIsValid(string filename)
        {
            Logger.WriteLine("+Session::VersionIsValid");

            try
            {
                // Check the version
                XDocument xd = XDocument.Load(filename);
                // Both numbers are read from the Design root with invariant culture; MajorVersion
                // 1 and MinorVersion 2 give 1.2, which is below 1.3 and is upgraded.
                Version versionInFile = new Version(int.Parse(xd.Element("Design").Element("MajorVersion").Value, CultureInfo.InvariantCulture), int.Parse(xd.Element("Design").Element("MinorVersion").Value, CultureInfo.InvariantCulture));
                Version currentVersion = new Version(1, 3);

                if (versionInFile > currentVersion)
                {
                    MessageBox.Show(Locale.LoadString("ScenarioUpgradeHigherVersionHintText"), Locale.LoadString("ScenarioErrorUpgradingHintTitle"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }

                if (versionInFile < currentVersion)
                {
                    XDocument upgradedDoc = Scenario.Upgrade(xd, versionInFile);
                    // Overwrites the original file, so the old format is not kept.
                    upgradedDoc.Save(filename);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(Locale.FormatString("ScenarioErrorUpgradingHintText", Locale.FormatString("SaveElementHintFilenameFormatString", filename), e.Message), Locale.LoadString("ScenarioErrorUpgradingHintTitle"), MessageBoxButton.OK, MessageBoxImage.Hand);
                Logger.WriteLine(string.Format(@"Error in Scenario::VersionIsValid: {0}", e.Message));

                // A failed check ends in this Yes/No question; answering Yes removes the scenario
                // file for good.
                MessageBoxResult result = MessageBox.Show(Locale.FormatString("WarningScenarioCannotUpgrade", filename), Locale.LoadString("WarningUpgradeNoLongerSupportedTitle"), MessageBoxButton.YesNo, MessageBoxImage.Question);

                if (result == MessageBoxResult.Yes)
                {
                    File.Delete(filename);
                }

                return false;
            }

            Logger.WriteLine("-Session::VersionIsValid");
            return true;
        }

        public void DeserializeScenario(string filename)
        {
            DeserializeScenario(filename, false);
        }

        /// <summary>
        /// The constructor passes false; simulators of the current session are started by the
        /// Instance setter instead.
        /// </summary>
        public void DeserializeScenario(string filename, bool startSimThread)
        {
            Logger.WriteLine("+Session::DeserializeScenario");

            Logger.WriteLine(string.Format(@"Filename = {0}", filename));

            try
            {
                // A rejected file returns quietly here, since VersionIsValid has already shown its
                // own messages.
                if (!VersionIsValid(filename))
                {
                    Logger.WriteLine("-Session::DeserializeScenario");
                    return;
                }

                Scenario scenario = Scenario.Deserialize(filename);
                // Fills what the file did not hold from this session's manager, which must happen
                // before RegisterScenario.
                scenario.UpdateMissingDeserializeParams(mScenarioManager);

                mScenarioManager.RegisterScenario(scenario, startSimThread);
            }
            catch (Exception e)
            {
                // Errors are shown and logged but not passed on, so the caller cannot tell a
                // failed load from a successful one.
                MessageBox.Show(Locale.FormatString("ScenarioDeserializationErrorHintText", Locale.FormatString("SaveElementHintFilenameFormatString", filename), e.Message), Locale.LoadString("ScenarioDeserializationErrorHintTitle"), MessageBoxButton.OK, MessageBoxImage.Hand);
                Logger.WriteLine(string.Format(@"Error in Session::DeserializeScenario: {0}", e.Message));
            }

            Logger.WriteLine("-Session::DeserializeScenario");
        }

        /// <summary>
        /// Writes a renamed copy without registering it or checking its version; exceptions reach
        /// the caller.
        /// </summary>
        public void Clone(string cloneFilename, string cloneScenarioName, out Scenario s)
        {
            s = Scenario.Deserialize(cloneFilename);
            s.UpdateMissingDeserializeParams(mScenarioManager);
            s.Name = cloneScenarioName;
            s.Serialize();
        }

        public ImportStatus Import(string importFilename, out Scenario scenario)
        {
            try
            {
                // does version match
                // Check the version
                if (!VersionIsValid(importFilename))
                {
                    scenario = null;
                    return ImportStatus.InvalidVersion;
                }

                XDocument xd = XDocument.Load(importFilename);

                if (xd.Element("Design") == null)
                {
                    scenario = null;
                    return ImportStatus.InvalidFile;
                }

                Scenario p = Scenario.Deserialize(importFilename);
                p.UpdateMissingDeserializeParams(mScenarioManager);
                bool found;
                // Appends "-Imported" until the name is unique: with "Roof" and "Roof-Imported"
                // already present, the import becomes "Roof-Imported-Imported".
                do
                {
                    found = false;
                    foreach (Scenario scen in mScenarioManager.Scenarios)
                    {
                        if (p.Name == scen.Name)
                        {
                            p.Name += @"-Imported";
                            found = true;
                            break;
                        }
                    }
                } while (found);

                // The length check runs on the final, possibly lengthened name.
                if (!mScenarioManager.ParentSession.ScenarioPathFileLengthValid(p.Name))
                {
                    scenario = null;
                    return ImportStatus.FilenameError;
                }

                // The scenario is written but not registered; the caller receives it through the
                // out parameter.
                p.Serialize();

                // do the import
                scenario = p;
                return ImportStatus.Success;
            }
            catch (Exception)
            {
                scenario = null;
                return ImportStatus.InvalidFile;
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Nulled after disposal, so later temperature or weather changes skip the scenario
                // loop instead of touching a disposed manager.
                mScenarioManager.Dispose();
                mScenarioManager = null;
            }

            base.Dispose(disposing);
        }

        #region Members
        private Address mClientAddress;

        private double mMaxTemperature;
        private double mMinTemperature;

        /// <summary>
        /// Null for sessions made by the parameterless constructor and after Dispose.
        /// </summary>
        protected ScenarioManager mScenarioManager;
        /// <summary>
        /// One slot shared by all sessions; the WeatherData setter of any session writes through
        /// it.
        /// </summary>
        private static Session mInstance;

        private Version mVersion;
        private WeatherData mWeatherData;
        #endregion
    }
}
