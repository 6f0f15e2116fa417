/*
 * Keeps an installation identity and license state in application settings, and posts usage events
 * to a remote logging service as JSON: trial start, license registration, design creation, design
 * summary PDF export and CSV export. ReadSettings must run first, because it loads the
 * installation GUID, trial flag and license id into static fields that every later call reads or
 * writes. The public design-logging methods read session values on the calling thread and build
 * PvDesignerDesignInfo records. In debug mode they send synchronously and show message boxes;
 * otherwise they queue the send on the thread pool. Every path ends in one LogData overload, which
 * hashes the license id, serializes the request, posts it and swallows any exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows;
using ManagedCore;
using ManagedGui.ViewModels.Inverters;
using PvDesignerLogging;

namespace ManagedGui
{
    /// <summary>
    /// All state is static and shared. Work queued on the thread pool reads _installationGuid and
    /// _licenseId when it runs, not when it is queued, so a license change made in between is what
    /// gets sent.
    /// </summary>
    public static class PvDesignerUsageLogging
    {
        /// <summary>
        /// These four ids are sent to the service as plain text. Any other non-empty license id is
        /// replaced by its HMAC digest in LogData. Matching uses a case-sensitive invariant-culture
        /// comparison, so "debug license" would be hashed.
        /// </summary>
        public const string DebugLicenseId = "Debug License";
        public const string FreeJapaneseLicenseId = "Free Japanese License";
        public const string FreeGermanLicenseId = "Free German License";
        public const string FreeSampleSessionLicenseId = "Free Sample Session License";

        /// <summary>
        /// Set only by ReadSettings. LogIfLicenseIsNew and CreateNewInstallationGuidFile write
        /// through it, so calling them before ReadSettings dereferences null.
        /// </summary>
        private static ApplicationSettings _settings;
        /// <summary>
        /// Stays null until a GUID is read or created. IsNewInstance depends on it being null
        /// rather than empty.
        /// </summary>
        private static string _installationGuid;
        /// <summary>
        /// False when the setting is missing. Otherwise it is parsed from the stored text, which
        /// the writers produce with bool.ToString ("True"/"False").
        /// </summary>
        private static bool _trialWasStarted;
        /// <summary>
        /// Never null once ReadSettings has run, because a missing setting becomes an empty string.
        /// </summary>
        private static string _licenseId;

        public static void ReadSettings(ApplicationSettings settings)
        {
            _settings = settings;
            Hashtable hashtable = _settings.GetSettings();
            _installationGuid = (string)hashtable[ApplicationSettings.InstallationGuid];
            // bool.Parse accepts "True" or "False" in any letter case and throws FormatException
            // on anything else, including an empty string.
            _trialWasStarted = hashtable[ApplicationSettings.TrialWasStarted] != null && bool.Parse((string) hashtable[ApplicationSettings.TrialWasStarted]);
            string settingString = (string) hashtable[ApplicationSettings.LicenseId] ?? string.Empty;
            _licenseId = settingString;
        }

        /// <summary>
        /// Computes HMAC-SHA256 over the UTF-16 bytes of the input, with the key taken from UTF-8
        /// bytes. The 32-byte digest becomes a 44-character Base64 string. The same license id
        /// always yields the same text, so the service can match records without seeing the raw id.
        /// </summary>
        private static string GenerateHash(string s)
        {
            var hmackey = new HMACSHA256(Encoding.UTF8.GetBytes("HMAC_KEY_PLACEHOLDER"));
            var digest = Convert.ToBase64String(hmackey.ComputeHash(Encoding.Unicode.GetBytes(s)));
            return digest;
        }

        /// <summary>
        /// An empty stored GUID does not count as new here, although LogIfLicenseIsNew treats empty
        /// the same as missing and creates a new one.
        /// </summary>
        public static bool IsNewInstance { get { return _installationGuid == null; } }

        /// <summary>
        /// Runs synchronously on the caller's thread and posts an event on every call, so the
        /// caller can block for up to the request timeout. Only the settings write depends on
        /// whether the license id changed.
        /// </summary>
        public static void LogIfLicenseIsNew(string licenseId, bool isJustActivated)
        {
            // A GUID must exist before either event is logged, because both send
            // _installationGuid.
            if (string.IsNullOrEmpty(_installationGuid))
            {
                CreateNewInstallationGuidFile();
            }
            
            // A null or empty license id means trial mode. The trial event is sent on each such
            // call, not only the first.
            if (string.IsNullOrEmpty(licenseId))
            {
                // Only the stored setting is updated here. The in-memory _trialWasStarted keeps
                // its value until ReadSettings runs again.
                if (!_trialWasStarted)
                {
                    _settings.SetValue(ApplicationSettings.TrialWasStarted, true.ToString());
                }
                // Clearing the stored license makes a later licensed call see a change and persist
                // the new id.
                _licenseId = string.Empty;
                _settings.SetValue(ApplicationSettings.LicenseId, _licenseId);
                LogTrialStart(_installationGuid);

                return;
            }

            // Comparison is case-sensitive, so "abc" and "ABC" count as different licenses and
            // trigger a settings write.
            if (string.Compare(_licenseId, licenseId, StringComparison.InvariantCulture) != 0)
            {
                _licenseId = licenseId;
                _settings.SetValue(ApplicationSettings.LicenseId, _licenseId);
            }

            // The raw id is passed on; hashing happens only inside LogData.
            LogLicense(_installationGuid, licenseId, isJustActivated);
        }

        /// <summary>
        /// Used by events that have no activation flag, so it always sends false.
        /// </summary>
        private static void LogData(PvDesignerLogType pvDesignerLogType, string guid, string licenseId, List<PvDesignerDesignInfo> designs)
        {
            LogData(pvDesignerLogType, guid, licenseId, designs, false);
        }

        /// <summary>
        /// Builds and posts one request. In debug mode it raises a message box before each step and
        /// uses a longer timeout. A null designs list is replaced with one empty record. The
        /// response body is read but not used outside debug mode.
        /// </summary>
        private static void LogData(PvDesignerLogType pvDesignerLogType, string guid, string licenseId, List<PvDesignerDesignInfo> designs, bool isJustActivated)
        {
            try
            {
                if (ViewModels.GuiRootViewModel.Instance.EquipmentDataBaseDebugMode)
                {
                    MessageBox.Show(string.Format("{0}Log type: {1}{0}Log guid: {2}{0}License Id: {3}", Environment.NewLine, pvDesignerLogType, guid, licenseId));
                }

                // Example: "Free German License" is sent unchanged, "ABC-123" is sent as its
                // Base64 HMAC digest, and null or "" is sent as an empty string (the trial event
                // always takes this last case).
                string hashedLicenseId = !string.IsNullOrEmpty(licenseId)
                                             ? (string.Compare(licenseId, DebugLicenseId, StringComparison.InvariantCulture) == 0
                                                || string.Compare(licenseId, FreeJapaneseLicenseId, StringComparison.InvariantCulture) == 0
                                                || string.Compare(licenseId, FreeSampleSessionLicenseId, StringComparison.InvariantCulture) == 0
                                                || string.Compare(licenseId, FreeGermanLicenseId, StringComparison.InvariantCulture) == 0)
                                                   ? licenseId
                                                   : GenerateHash(licenseId)
                                             : string.Empty;

                // The request is a JSON POST; nothing is sent until the request stream is opened
                // and written below.
                HttpWebRequest wrGetURL = (HttpWebRequest)WebRequest.Create("http://logging.example/PvDesigner/Logging.svc/LogJson");
                wrGetURL.Method = "POST";
                // Timeout is in milliseconds: 3 seconds normally, 30 seconds in debug mode. If it
                // expires, GetRequestStream or GetResponse throws, and the catch at the end
                // absorbs it.
                wrGetURL.Timeout = 3000;
                if (ViewModels.GuiRootViewModel.Instance.EquipmentDataBaseDebugMode)
                {
                    wrGetURL.Timeout = 30000;
                }
                wrGetURL.ContentType = "application/json; charset=utf-8";

                if (ViewModels.GuiRootViewModel.Instance.EquipmentDataBaseDebugMode)
                {
                    MessageBox.Show(string.Format("{0}Logging URL: {1}{0}{0}Calculated hashed licence ID {2}", Environment.NewLine, wrGetURL.RequestUri, hashedLicenseId));
                }

                // LogLicense and LogTrialStart pass null, so the payload then carries a single
                // empty design record instead of a null list.
                List<PvDesignerDesignInfo> designInfos = new List<PvDesignerDesignInfo> { new PvDesignerDesignInfo() };
                if (designs != null)
                {
                    designInfos = designs;
                }

                // The credentials come from static members of PvDesignerLoggingInput, and the same
                // values go into every request.
                PvDesignerLoggingInput input = new PvDesignerLoggingInput
                                                   {
                                                       Credentials = new Credentials
                                                                         {
                                                                             UserName = PvDesignerLoggingInput.UserName,
                                                                             Password = PvDesignerLoggingInput.PassWord
                                                                         },
                                                       PvDesignerLogType = pvDesignerLogType,
                                                       IsJustActivated = isJustActivated,
                                                       Guid = guid,
                                                       LicenseId = hashedLicenseId,
                                                       Designs = designInfos
                                                   };

                if (ViewModels.GuiRootViewModel.Instance.EquipmentDataBaseDebugMode)
                {
                    MessageBox.Show(string.Format("Serialize the following data:{0}{1}", Environment.NewLine, input));
                }

                // The body is serialized into memory first, so its exact byte count can be set as
                // ContentLength before the request stream is obtained.
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // The serializer is created for the runtime type of input, so it follows that
                    // type's data contract.
                    DataContractJsonSerializer jsonSerializer = new DataContractJsonSerializer(input.GetType());
                    jsonSerializer.WriteObject(memoryStream, input);

                    if (ViewModels.GuiRootViewModel.Instance.EquipmentDataBaseDebugMode)
                    {
                        // ToArray copies the buffer without consuming the stream, so the second
                        // ToArray below still returns the full body.
                        string json = Encoding.UTF8.GetString(memoryStream.ToArray());
                        MessageBox.Show(string.Format("Serialized data:{0}{1}", Environment.NewLine, json));
                    }

                    byte[] bytes = memoryStream.ToArray();
                    wrGetURL.ContentLength = bytes.Length;

                    if (ViewModels.GuiRootViewModel.Instance.EquipmentDataBaseDebugMode)
                    {
                        MessageBox.Show(string.Format("Obtain stream"));
                    }
                    using (var requestStream = wrGetURL.GetRequestStream())
                    {
                        if (ViewModels.GuiRootViewModel.Instance.EquipmentDataBaseDebugMode)
                        {
                            MessageBox.Show(string.Format("Write {0}-byte stream", bytes.Length));
                        }
                        requestStream.Write(bytes, 0, bytes.Length);
                        if (ViewModels.GuiRootViewModel.Instance.EquipmentDataBaseDebugMode)
                        {
                            MessageBox.Show(string.Format("Written"));
                        }

                        // GetResponse completes the exchange. A non-success HTTP status throws
                        // WebException, which the catch at the end absorbs.
                        using (HttpWebResponse response = (HttpWebResponse)wrGetURL.GetResponse())
                        {
                            if (ViewModels.GuiRootViewModel.Instance.EquipmentDataBaseDebugMode)
                            {
                                MessageBox.Show(string.Format("Response from logging service obtained"));
                            }
                            using (var responseStream = response.GetResponseStream())
                            {
                                // With no response stream the method returns quietly; in debug
                                // mode it first reports this.
                                if (ViewModels.GuiRootViewModel.Instance.EquipmentDataBaseDebugMode && responseStream == null)
                                {
                                    MessageBox.Show("responseStream = NULL");
                                    return;
                                }

                                if (responseStream == null)
                                {
                                    return;
                                }
                                using (StreamReader reader = new StreamReader(responseStream, Encoding.GetEncoding("utf-8")))
                                {
                                    // The body is read only so debug mode can display it; normally
                                    // it is discarded.
                                    string strLogContent = reader.ReadToEnd();
                                    if (ViewModels.GuiRootViewModel.Instance.EquipmentDataBaseDebugMode)
                                    {
                                        MessageBox.Show(string.Format("strLogContent:{0}", strLogContent));
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Network, timeout, serialization and response failures all end here. Outside
                // debug mode they are silently dropped, so logging never interrupts the caller.
                if (ViewModels.GuiRootViewModel.Instance.EquipmentDataBaseDebugMode)
                {
                    MessageBox.Show(string.Format("Error occurred: {0}", ex.Message));
                }
            }
        }

        /// <summary>
        /// Passing null designs makes LogData send one empty design record alongside the license.
        /// </summary>
        private static void LogLicense(string guid, string licenseId, bool isJustActivated)
        {
            LogData(PvDesignerLogType.RegisterValidLicense, guid, licenseId, null, isJustActivated);
        }

        /// <summary>
        /// Sends an empty license id, so the service sees an empty LicenseId for trial
        /// registrations.
        /// </summary>
        private static void LogTrialStart(string guid)
        {
            LogData(PvDesignerLogType.RegisterTrialLicense, guid, string.Empty, null);
        }

        /// <summary>
        /// ToArray runs GetPvDesignerDesignInfo for every scenario on the calling thread before
        /// anything is queued, so only the network call runs in the background. An empty scenario
        /// list still sends a request with an empty Designs list, because LogData replaces only
        /// null.
        /// </summary>
        public static void LogDesignSummaryPdfExport(List<Scenario> scenarios, Session session)
        {
            try
            {
                float latitude = session.Latitude;
                float longitude = session.Longitude;
                string weatherStationName = session.WeatherDataOrDefault.Name;
                int numberOfSkylines = session.GetSkylineFileNames().Count;
                PvDesignerDesignInfo[] designInfos = scenarios.Select(scenario => GetPvDesignerDesignInfo(scenario, latitude, longitude, weatherStationName, numberOfSkylines)).ToArray();
                if (ViewModels.GuiRootViewModel.Instance.EquipmentDataBaseDebugMode)
                {
                    try
                    {
                        // The array resolves to the IEnumerable overload, which tags the event as
                        // a design summary.
                        LogData(_installationGuid, _licenseId, designInfos);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(string.Format("{0}", ex.Message));
                    }
                }
                else
                {
                    // Fire-and-forget. The inner catch keeps an exception from escaping the work
                    // item, since an unhandled exception on a pool thread ends the process.
                    ThreadPool.QueueUserWorkItem(_ => { try{ LogData(_installationGuid, _licenseId, designInfos); 
                    }
                    catch { } });
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Chosen by the static argument type: a collection means a summary event, while a single
        /// record resolves to the LogDesignCreation overload below.
        /// </summary>
        private static void LogData(string guid, string licenseId, IEnumerable<PvDesignerDesignInfo> designInfo)
        {
            LogData(PvDesignerLogType.LogDesignSummary, guid, licenseId, designInfo.ToList());
        }

        /// <summary>
        /// Session values are read on the calling thread. In the background branch, the scenario
        /// itself is read later, on the worker thread, when GetPvDesignerDesignInfo runs.
        /// </summary>
        public static void LogDesignCreation(Scenario scenario, Session session)
        {
            try
            {
                float latitude = session.Latitude;
                float longitude = session.Longitude;
                string weatherStationName = session.WeatherDataOrDefault.Name;
                int numberOfSkylines = session.GetSkylineFileNames().Count;

                if (ViewModels.GuiRootViewModel.Instance.EquipmentDataBaseDebugMode)
                {
                    try
                    {
                        PvDesignerDesignInfo pvDesignerDesignInfo = GetPvDesignerDesignInfo(scenario, latitude, longitude,
                                                                                            weatherStationName,
                                                                                            numberOfSkylines);
                        // A single record resolves to the overload that tags the event as design
                        // creation.
                        LogData(_installationGuid, _licenseId, pvDesignerDesignInfo);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(string.Format("{0}", ex.Message));
                    }
                }
                else
                {
                    // The scenario object is captured by reference, so edits made before the work
                    // item runs show up in the logged data.
                    ThreadPool.QueueUserWorkItem(_ =>
                                                     {
                                                         try
                                                         {
                                                             PvDesignerDesignInfo pvDesignerDesignInfo =
                                                                 GetPvDesignerDesignInfo(scenario, latitude, longitude,
                                                                          weatherStationName, numberOfSkylines);

                                                             LogData(_installationGuid, _licenseId, pvDesignerDesignInfo);
                                                         }
                                                         catch { }
                                                     });
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Wraps the single record in a one-element list so it goes through the common send path.
        /// </summary>
        private static void LogData(string guid, string licenseId, PvDesignerDesignInfo designInfo)
        {
            LogData(PvDesignerLogType.LogDesignCreation, guid, licenseId, new List<PvDesignerDesignInfo> { designInfo });
        }

        /// <summary>
        /// Builds one record from inverter view models, with the fixed name "CSV Export" and the
        /// caller's guid and creationTime. The debug and background branches build identical
        /// records; they differ only in thread and error display.
        /// </summary>
        public static void LogDesignCsvExport(string designName, DateTime creationTime, string guid, ModuleDefinition moduleDefinition, IEnumerable<PvInverterViewModel> pvInverterViewModels, Session session)
        {
            try
            {
                float latitude = session.Latitude;
                float longitude = session.Longitude;
                string weatherStationName = session.WeatherDataOrDefault.Name;
                int numberOfSkylines = session.GetSkylineFileNames().Count;

                if (ViewModels.GuiRootViewModel.Instance.EquipmentDataBaseDebugMode)
                {
                    try
                    {
                        // NumberOfConnectedModules sums PvModules.Count over connected strings
                        // only. Example: connected strings with 10 and 12 modules plus a
                        // disconnected one with 8 give 22. The query is lazy and runs at ToList.
                        IEnumerable<PvDesignerInverterInfo> inverterList = pvInverterViewModels.Select(inverter => new { inverter, inverter.Definition })
                            .Select(pair => new PvDesignerInverterInfo
                            {
                                InverterManufacturer = pair.Definition.Manufacturer,
                                InverterModel = pair.Definition.Model,
                                ModuleManufacturer = moduleDefinition.Manufacturer,
                                ModuleModel = moduleDefinition.Model,
                                NumberOfConnectedModules = pair.inverter.PvInverter.GetAllPvStrings()
                                                              .Where(str => str.IsConnected).Select(str => str.PvModules.Count)
                                                              .Sum()
                            });

                        // Coordinates are rounded to one decimal, with midpoint values going to
                        // the even digit. Example: 48.137 becomes 48.1.
                        LogCsvExport(_installationGuid, _licenseId, new PvDesignerDesignInfo
                        {
                            DesignName = "CSV Export",
                            Latitude = Math.Round(latitude, 1),
                            Longitude = Math.Round(longitude, 1),
                            NumberOfSkylines = numberOfSkylines,
                            WeatherStationName = weatherStationName,
                            InverterWithModules = inverterList.ToList(),
                            CreationTime = creationTime,
                            Guid = guid
                        });
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(string.Format("{0}", ex.Message));
                    }
                }
                else
                {
                    // The inverter view models are enumerated inside the work item, so they are
                    // read on the pool thread at send time.
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        try
                        {
                            IEnumerable<PvDesignerInverterInfo> inverterList = pvInverterViewModels.Select(
                                inverter => new {inverter, inverter.Definition})
                                .Select(pair => new PvDesignerInverterInfo
                                                 {
                                                     InverterManufacturer = pair.Definition.Manufacturer,
                                                     InverterModel = pair.Definition.Model,
                                                     ModuleManufacturer = moduleDefinition.Manufacturer,
                                                     ModuleModel = moduleDefinition.Model,
                                                     NumberOfConnectedModules = pair.inverter.PvInverter.GetAllPvStrings()
                                                                                     .Where(str => str.IsConnected).Select(
                                                                                         str => str.PvModules.Count)
                                                                                     .Sum()
                                                 });

                            LogCsvExport(_installationGuid, _licenseId, new PvDesignerDesignInfo
                                                                   {
                                                                       DesignName = "CSV Export",
                                                                       Latitude = Math.Round(latitude, 1),
                                                                       Longitude = Math.Round(longitude, 1),
                                                                       NumberOfSkylines = numberOfSkylines,
                                                                       WeatherStationName = weatherStationName,
                                                                       InverterWithModules = inverterList.ToList(),
                                                                       CreationTime = creationTime,
                                                                       Guid = guid
                                                                   });
                        }
                        catch
                        {
                        }
                    });
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Tags the single CSV record with the CSV export log type.
        /// </summary>
        private static void LogCsvExport(string guid, string licenseId, PvDesignerDesignInfo designInfo)
        {
            LogData(PvDesignerLogType.LogDesignCsvExport, guid, licenseId, new List<PvDesignerDesignInfo> { designInfo });
        }

        /// <summary>
        /// Starts a fresh installation identity with a new GUID, a cleared trial flag and an empty
        /// license. Each value is written back to settings so the next ReadSettings loads the same
        /// state.
        /// </summary>
        private static void CreateNewInstallationGuidFile()
        {
            _installationGuid = Guid.NewGuid().ToString();
            _trialWasStarted = false;
            _licenseId = string.Empty;
            _settings.SetValue(ApplicationSettings.InstallationGuid, _installationGuid);
            _settings.SetValue(ApplicationSettings.TrialWasStarted, _trialWasStarted.ToString());
            _settings.SetValue(ApplicationSettings.LicenseId, _licenseId);
        }

        /// <summary>
        /// Turns one scenario into a creation record. It always uses the fixed design name, the
        /// scenario's creation time and design GUID, and coordinates rounded to one decimal.
        /// </summary>
        private static PvDesignerDesignInfo GetPvDesignerDesignInfo(Scenario scenario, float latitude, float longitude,
                                                                     string weatherStationName, int numberOfSkylines)
        {
            var moduleDefinition = scenario.ModuleDefinition;
            // Same connected-module sum as the CSV path, but taken from the scenario's own
            // inverters rather than from view models. Every inverter entry repeats the scenario's
            // single module definition.
            IEnumerable<PvDesignerInverterInfo> inverterList = scenario.PvInverters.Select(
                inverter => new { inverter, inverter.Definition })
                .Select(inverter => new PvDesignerInverterInfo
                                        {
                                            InverterManufacturer = inverter.Definition.Manufacturer,
                                            InverterModel = inverter.Definition.Model,
                                            ModuleManufacturer = moduleDefinition.Manufacturer,
                                            ModuleModel = moduleDefinition.Model,
                                            NumberOfConnectedModules = inverter.inverter.GetAllPvStrings()
                                                                            .Where(str => str.IsConnected).Select(
                                                                                str => str.PvModules.Count)
                                                                            .Sum()
                                        });

            PvDesignerDesignInfo designInfo = new PvDesignerDesignInfo
            {
                DesignName = "Creation of new design window",
                Latitude = Math.Round(latitude, 1),
                Longitude = Math.Round(longitude, 1),
                NumberOfSkylines = numberOfSkylines,
                WeatherStationName = weatherStationName,
                InverterWithModules = inverterList.ToList(),
                CreationTime = scenario.CreationTime,
                Guid = scenario.DesignGuid
            };
            return designInfo;
        }
    }
}
