/*
 * Holds one PV design: its module and inverter definitions, the inverters and their strings, a 3D
 * mounting model, a derating factor and a simulator that is rebuilt rather than stored. Setters
 * and edit methods that change the electrical system make the change inside a
 * ScenarioSimulator.Suspender, raise a change notification where they have one, and call
 * SetSystemDirty. The design is saved as XML to a file in the session directory, named from Name
 * plus SCENARIO_FILE_ID. A loaded copy has no parent manager or simulator until
 * UpdateMissingDeserializeParams runs. Clone and Export copy the saved file on disk, and Upgrade
 * rewrites older XML documents step by step to the 1.3 layout.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using Expression = System.Linq.Expressions.Expression;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Media.Media3D;
using ManagedLocale;
using Reversible;
using Reversible.Extensions;

namespace ManagedCore
{
    /// <summary>
    /// The XML root element is named "Design", which is the element the Upgrade helpers look up
    /// first.
    /// </summary>
    [Serializable, XmlRoot("Design")]
    public class Scenario : PropertyChangeNotifier<Scenario>
    {
        //=================
        // Static members
        //=================
        public const int MAJOR_VERSION = 1;
        /// <summary>
        /// Together with MAJOR_VERSION this gives 1.3, the only version that Upgrade accepts as its
        /// final result.
        /// </summary>
        public const int MINOR_VERSION = 3;
        public const int MAX_NUM_SCENARIOS = 10;
        /// <summary>
        /// Appended to the scenario name to form its file name; for example, the name "Roof" gives
        /// "Roof_Design.xml".
        /// </summary>
        public const string SCENARIO_FILE_ID = "_Design.xml";
        /// <summary>
        /// Clone returns FilenameError when the session rejects the length of the clone path, and
        /// Success after the copy.
        /// </summary>
        public enum CloneStatus
        {
            FilenameError,
            Success
        }

        public delegate void PvModuleChangedHandler(PvModule pvm);

        //===========================
        // Non-static Serializable members
        //===========================
        bool m_ShowStringAdnorners;
        /// <summary>
        /// New instances record the current format version. XmlSerializer first runs the
        /// parameterless constructor, so these initializers run, and then any MajorVersion or
        /// MinorVersion element in the file replaces them.
        /// </summary>
        int m_MajorVersion = MAJOR_VERSION;
        int m_MinorVersion = MINOR_VERSION;
        /// <summary>
        /// Each construction creates a new GUID; a loaded design keeps the GUID from its file
        /// because the public setter overwrites this value.
        /// </summary>
        string m_DesignGuid = Guid.NewGuid().ToString();
        DateTime m_CreationTime = DateTime.UtcNow;
        string m_Name;
        /// <summary>
        /// Rows and columns are XmlIgnore, so a loaded design always starts from these defaults of
        /// 1 and 3.
        /// </summary>
        int m_RowsPerModule = 1;
        int m_ColsPerModule = 3;
        DeratingFactor m_DeratingFactor;
        ModuleDefinition m_ModuleDefinition;
        InverterDefinition m_InverterDefinition;
        /// <summary>
        /// Created eagerly so that the loops in SetModuleDefForAllModules and
        /// UpdateMissingDeserializeParams never meet a null collection.
        /// </summary>
        ObservableCollection<PvInverter> m_PvInverters = new ObservableCollection<PvInverter>();
        /// <summary>
        /// This field has no public property, so XmlSerializer does not write it. GetPvStrOfPvMod
        /// and GetPvStrIndexOfPvMod scan it.
        /// </summary>
        ObservableCollection<PvString> m_PvStrings = new ObservableCollection<PvString>();
        Mounting3dModel m_MountingModel;
        bool m_RefreshStringAdnorners;
        /// <summary>
        /// Set by GetCloneFilename to the chosen clone name, without directory or extension, and
        /// read by Clone straight after.
        /// </summary>
        string m_CloneFilePath;

        //===========================
        // Non-static member variables
        //===========================
        bool m_Disposed;

        //==================================================
        // Non-Serializable, but non-static member variables
        //==================================================
        ScenarioManager m_ParentScenarioManager;
        /// <summary>
        /// Private and exposed only through an XmlIgnore property, so it is null after XML loading
        /// until UpdateMissingDeserializeParams creates it.
        /// </summary>
        ScenarioSimulator m_Simulator;

        // the simulator making it non serializable, we need to create one by hand after deserializing
        //============//
        // Properties //
        //============//
        public string ScenarioFileId
        {
            // Read-only, so XmlSerializer does not write it to the file.
            get => SCENARIO_FILE_ID;
        }
        [XmlIgnore]
        public bool ShowStringAdnorner
        {
            get => m_ShowStringAdnorners;
            set => m_ShowStringAdnorners = value;
        }

        private string CloneFilePath
        {
            get => m_CloneFilePath;
            set => m_CloneFilePath = value;
        }

        public DeratingFactor DeratingFactor
        {
            get => m_DeratingFactor;
            set
            {
                // During XML loading the simulator is still null, so the value is only stored. In
                // the constructor the simulator already exists, so the suspended path runs and
                // marks the system dirty.
                if(m_Simulator != null)
                {
                    // the main goal is to not execute twice
                    // the dirty Set (ModuleDefinition), because
                    // on first it invalidates the whole scenario
                    // and on second reexecutes heat flow for nothing
                    using(new ScenarioSimulator.Suspender(m_Simulator))
                    {
                        m_DeratingFactor = value;
                        Simulator.SetSystemDirty();
                    }
                }
                else
                {
                    m_DeratingFactor = value;
                }
            }
        }

        public int MajorVersion
        {
            get { return m_MajorVersion; }
            set { m_MajorVersion = value; }
        }

        public int MinorVersion
        {
            get { return m_MinorVersion; }
            set { m_MinorVersion = value; }
        }

        public string DesignGuid
        {
            get { return m_DesignGuid; }
            set { m_DesignGuid = value; }
        }

        public DateTime CreationTime
        {
            get { return m_CreationTime; }
            set { m_CreationTime = value;  }
        }

        public string Name
        {
            get { return m_Name; }
            set
            {
                // Trimming also applies to names read from a file, because XmlSerializer sets
                // values through this setter. A null value throws here.
                m_Name = value.Trim();
                // Builds the lambda s => s.Name from the getter method found by reflection, which
                // is the form Notify takes.
                var parameter = Expression.Parameter(typeof(Scenario));
                Notify(Expression.Lambda<Func<Scenario, object>>(
                    Expression.Property(parameter, typeof(Scenario).GetMethod("get_" + "Name")), parameter));
            }
        }

        [XmlIgnore]
        public ScenarioManager ParentScenarioManager
        {
            get { return m_ParentScenarioManager; }
        }

        [XmlIgnore]
        public ScenarioSimulator Simulator
        {
            get { return m_Simulator; }
        }

        public Mounting3dModel MountingModel
        {
            get { return m_MountingModel; }
            set { m_MountingModel = value; }
        }

        public ModuleDefinition ModuleDefinition
        {
            get { return m_ModuleDefinition; }
            set
            {
                // Assigning the same definition returns early, so no module update, notification
                // or dirty marking happens.
                if (m_ModuleDefinition == value) return;
                if(m_Simulator != null)
                {
                    using(new ScenarioSimulator.Suspender(m_Simulator))
                    {
                        m_ModuleDefinition = value;
                        // Pushes the new definition into every module before the notification and
                        // the dirty mark, so the simulator sees consistent modules once the
                        // suspender ends.
                        SetModuleDefForAllModules();
                        var parameter = Expression.Parameter(typeof(Scenario));
                        Notify(Expression.Lambda<Func<Scenario, object>>(
                            Expression.Property(parameter, typeof(Scenario).GetMethod("get_ModuleDefinition")), parameter));
                        m_Simulator.SetSystemDirty();
                    }
                }
                else
                {
                    // Without a simulator (during XML loading) the modules are still updated, but
                    // nothing is notified or marked dirty.
                    m_ModuleDefinition = value;
                    SetModuleDefForAllModules();
                }

            }
        }

        public InverterDefinition InverterDefinition
        {
            get { return m_InverterDefinition; }
            set
            {
                if (m_InverterDefinition == value) return;
                if(m_Simulator != null)
                {
                    using(new ScenarioSimulator.Suspender(m_Simulator))
                    {
                        m_InverterDefinition = value;
                        var parameter = Expression.Parameter(typeof(Scenario));
                        Notify(Expression.Lambda<Func<Scenario, object>>(
                            Expression.Property(parameter, typeof(Scenario).GetMethod("get_InverterDefinition")), parameter));
                        m_Simulator.SetSystemDirty();
                    }
                }
                else
                {
                    m_InverterDefinition = value;
                }
            }
        }

        public ObservableCollection<PvInverter> PvInverters
        {
            get { return m_PvInverters; }
            set
            {
                using (new ScenarioSimulator.Suspender(m_Simulator))
                {
                    
                    // The derating factor is pointed at the same new collection, so both objects
                    // keep sharing one inverter list.
                    m_PvInverters = value;
                    var parameter = Expression.Parameter(typeof(Scenario));
                    Notify(Expression.Lambda<Func<Scenario, object>>(
                        Expression.Property(parameter, typeof(Scenario).GetMethod("get_" + "PvInverters")), parameter));
                    m_DeratingFactor.PvInverters = value;
                    m_Simulator.SetSystemDirty();
                }
            }
        }

        [XmlIgnore]
        public int RowsPerModule
        {
            get { return m_RowsPerModule; }
            // Values below one are clamped; for example, 0 or -2 becomes 1.
            set { m_RowsPerModule = Math.Max(value, 1); }
        }

        [XmlIgnore]
        public int ColsPerModule
        {
            get { return m_ColsPerModule; }
            set { m_ColsPerModule = Math.Max(value, 1); }
        }

        [XmlIgnore]
        public bool RefreshStringAdnorners
        {
            get
            {
                return m_RefreshStringAdnorners;
            }
            set
            {
                m_RefreshStringAdnorners = value;

                var parameter = Expression.Parameter(typeof(Scenario));
                Notify(Expression.Lambda<Func<Scenario, object>>(
                    Expression.Convert(Expression.Property(parameter, typeof(Scenario).GetMethod("get_" + "RefreshStringAdnorners")), typeof(object)), parameter));
            }
        }

        //=========//
        // Methods //
        //=========//

        /// <summary>
        /// DON'T USE! This constructor is strictly for XML serialization support. Use other constructor.
        /// </summary>
        public Scenario()
        {
        }

        /// <summary>
        /// An unnamed scenario of the manager with the default (shed) mounting model.
        /// </summary>
        public Scenario(ScenarioManager sm)
            : this(string.Empty, ScenarioManager.MountingModelTypes.Shed, sm)
        {
        }

        /// <summary>
        /// The parent and the simulator are set first, so that the DeratingFactor assignment at the
        /// end takes the suspended branch. The derating factor is built over this scenario's own
        /// PvInverters collection.
        /// </summary>
        public Scenario(string name, ScenarioManager.MountingModelTypes modelType, ScenarioManager sm)
        {
            m_ParentScenarioManager = sm;
            m_Simulator = new ScenarioSimulator(this);
            Name = name;
            SetMountingModel(modelType);
            DeratingFactor = new DeratingFactor(PvInverters);
        }

        protected override void Dispose(bool disposing)
        {
            // Don't dispose twice.
            if (m_Disposed) return;

            // The flag is set before any cleanup, so a second call returns at once even if the
            // first one failed partway.
            m_Disposed = true;

            if (disposing)
            {
                //this is a temporary fix for removing the dependency between scenario 
                //and scenario manager
                m_ParentScenarioManager = null;

                // Dispose of managed objects
                Type pvStringObservableCollectionType = typeof(ObservableCollection<PvString>);
                // Reads the collection's private "_monitor" field by reflection and sets it to
                // null before the collection is cleared. The scenario's strings, parent reference
                // and simulator are then released in that order.
                var curedPvstringField = pvStringObservableCollectionType.GetField("_monitor", BindingFlags.NonPublic | BindingFlags.Instance);
                curedPvstringField.SetValue(m_PvStrings, null);
                m_PvStrings.Clear();
                m_PvStrings = null;
                m_Simulator.Dispose();
                m_Simulator = null;
            }

            // Runs the base cleanup on every first call, whether disposing is true or false.
            base.Dispose(disposing);
        }
        /// <summary>
        /// Rebuilds the state that XML does not store: the parent manager, a new simulator, and the
        /// back-references of the mounting model, every inverter and every string reached through
        /// the inverters' DC connections.
        /// </summary>
        public void UpdateMissingDeserializeParams(ScenarioManager sm)
        {
            m_ParentScenarioManager = sm;
            m_Simulator = new ScenarioSimulator(this);
            m_MountingModel.UpdateMissingDeserializeParams(this);
            foreach (PvInverter inv in PvInverters)
            {
                inv.UpdateMissingDeserializeParams(this);
                foreach (PvInverterDcConnection dcon in inv.PvInverterDcConnections)
                {
                    foreach (PvString str in dcon.PvStrings)
                    {
                        // Each string is attached to the first layout plane, whatever plane it was
                        // on before.
                        str.UpdateMissingDeserializeParams(this, m_MountingModel.PvLayoutPlanes[0]);
                    }
                }
            }
            // A file without a DeratingFactor element leaves the property null, so a new one is
            // built over the loaded inverters.
            if(DeratingFactor == null)
            {
                DeratingFactor = new DeratingFactor(PvInverters);
            }
            // Points even a loaded derating factor at this scenario's inverter collection, so both
            // share one list. Because the simulator now exists, this takes the suspended branch
            // and marks the system dirty.
            DeratingFactor.PvInverters = PvInverters;

        }
        //=========//
        // Methods //
        //=========//
        public string GetSerializeFilename()
        {
            // Needs ParentScenarioManager, which is null for an unbound loaded scenario and after
            // Dispose. For example, session directory D and name "Roof" give D, a separator, then
            // "Roof_Design.xml".
            string sessionDir = ParentScenarioManager.ParentSession.GetSessionDir();
            return sessionDir + Locale.PathSeparator + Name + Scenario.SCENARIO_FILE_ID;
        }

        public void Serialize()
        {
            TextWriter writer = null;
            try
            {
                // StreamWriter overwrites any existing file at this path. Any failure is shown in
                // a message box and logged but not rethrown, so callers cannot tell that saving
                // failed.
                string serializeFilename = GetSerializeFilename();
                XmlSerializer serializer = new XmlSerializer(typeof(Scenario));
                writer = new StreamWriter(serializeFilename);
                serializer.Serialize(writer, this);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, Locale.LoadString("Warning"), MessageBoxButton.OK, MessageBoxImage.Hand);
                Logger.WriteLine(string.Format(@"Error in Scenario::Serialize: {0}", e.Message));
            }
            finally
            {
                // The writer is null when the failure happens before the stream opens, so it is
                // closed only if it was created.
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Deserialize a symulation.
        /// After deserialize execute
        /// UpdateMissingDeserializeParams
        /// which reinitializes things that
        /// wasn't serialized
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static Scenario Deserialize(string filename)
        {
            // The serializer uses the parameterless constructor, and setters run while the
            // simulator is null, so each of them takes its store-only branch.
            XmlSerializer serializer = new XmlSerializer(typeof(Scenario));
            TextReader reader = new StreamReader(filename);

            Scenario s = (Scenario)serializer.Deserialize(reader);
            reader.Close();

            return s;
        }

        public string GetCloneFilename()
        {
            string sessionDir = ParentScenarioManager.ParentSession.GetSessionDir();
            // The first candidate is the name plus the localized clone suffix; if that file
            // exists, numbers from 2 upward are inserted before the suffix.
            string cloneBaseName = Name + Locale.LoadString("sClone");

            string cloneNameWithoutExt = cloneBaseName;
            string cloneFilenameWithoutExt = sessionDir + Locale.PathSeparator + cloneNameWithoutExt + Scenario.SCENARIO_FILE_ID;
            int i = 2;
            // For example, with name "Roof" and suffix S: if "RoofS_Design.xml" exists, it tries
            // "Roof 2S", then "Roof 3S", until no file with that name is present.
            while (File.Exists(cloneFilenameWithoutExt))
            {
                cloneNameWithoutExt = cloneBaseName + " " + i + Locale.LoadString("sClone");
                cloneFilenameWithoutExt = sessionDir + Locale.PathSeparator + cloneNameWithoutExt + Scenario.SCENARIO_FILE_ID;
                ++i;
            }
            // Side effect that Clone depends on: the chosen name, without directory or extension,
            // is stored for the path-length check and for the session.
            this.m_CloneFilePath = cloneNameWithoutExt;
            return cloneFilenameWithoutExt;
        }

        /// <summary>
        /// Clone this scenario.
        /// </summary>
        public CloneStatus Clone(out Scenario s)
        {
            string scenarioFilename = GetSerializeFilename();
            // GetCloneFilename must run before the length check, because it is what fills
            // m_CloneFilePath.
            string cloneFilename = GetCloneFilename();

            if (!ParentScenarioManager.ParentSession.ScenarioPathFileLengthValid(m_CloneFilePath))
            {
                s = null;
                return CloneStatus.FilenameError;
            }
            else
            {
                // Copy a file. We don't need to deserialize the scenario to clone it.
                System.IO.File.Copy(scenarioFilename, cloneFilename);

                ParentScenarioManager.ParentSession.Clone(cloneFilename, m_CloneFilePath, out s);
                return CloneStatus.Success;
            }
        }

        // Simple export. We don't need to go through cloning.
        public void Export(string exportFilename)
        {
            // Copies the last saved file. File.Copy without the overwrite flag throws if
            // exportFilename already exists.
            System.IO.File.Copy(GetSerializeFilename(), exportFilename);
        }

        /// <summary>
        /// Factory-style method
        /// </summary>
        private void SetMountingModel(ScenarioManager.MountingModelTypes m)
        {
            // Only the Shed case assigns a model; any other value leaves m_MountingModel as it
            // was.
            switch (m)
            {
                case ScenarioManager.MountingModelTypes.Shed:
                    m_MountingModel = new ShedRoofMountingModel(this);
                    break;
            }
        }

        /// <summary>
        /// Set the module-definition type for all modules in the system.
        /// </summary>
        private void SetModuleDefForAllModules()
        {
            // Modules are reached only through each inverter's GetPvModules, so the new definition
            // goes only to modules that belong to an inverter.
            foreach (var inv in PvInverters)
            {
                foreach (var pvm in inv.GetPvModules())
                {
                    pvm.ModuleDefinition = m_ModuleDefinition;
                }
            }
        }

        public void AddNewInverter(InverterDefinition inverterDefinition)
        {
            // The addition is made inside a suspender, so the dirty mark is handled once the whole
            // change is done.
            using (new ScenarioSimulator.Suspender(Simulator))
            {
                m_PvInverters.Add_Reversible(new PvInverter(inverterDefinition, this));
                Simulator.SetSystemDirty();
            }
        }

        public void DeleteInverter(PvInverter inverterToDelete)
        {
            using (new ScenarioSimulator.Suspender((Simulator)))
            {
                m_PvInverters.Remove_Reversible(inverterToDelete);
                Simulator.SetSystemDirty();
            }
        }

        public PvString GetPvStrOfPvMod(PvModule pvm)
        {
            // Linear scan that returns the first string whose module list holds pvm, or null if
            // none does.
            foreach (PvString str in m_PvStrings)
            {
                if (str.PvModules.Contains(pvm))
                {
                    return str;
                }
            }
            return null;
        }

        public int GetPvStrIndexOfPvMod(PvModule pvm)
        {
            // Same scan as GetPvStrOfPvMod, but returns the position in m_PvStrings, or -1 if no
            // string holds the module.
            for (int i = 0; i < m_PvStrings.Count; i++)
            {
                if (m_PvStrings[i].PvModules.Contains(pvm))
                {
                    return i;
                }
            }
            return -1;
        }

        public void AddPvModule(PvModule pvm)
        {
            // The module is added to the string it already refers to, so pvm.PvString must be set
            // before this call.
            using(new ScenarioSimulator.Suspender(m_Simulator))
            {
                pvm.PvString.PvModules.Add_Reversible(pvm);
                m_Simulator.SetSystemDirty();
            }
        }

        public void AddNoModuleZone(NoModuleZone noModuleZone)
        {
            // No-module zones are always added to the first layout plane; RemoveNoModuleZone
            // removes from the same plane.
            MountingModel.PvLayoutPlanes[0].NoModuleZones.Add_Reversible(noModuleZone);
        }

        public void RemoveNoModuleZone(NoModuleZone noModuleZone)
        {
            MountingModel.PvLayoutPlanes[0].NoModuleZones.Remove_Reversible(noModuleZone);

        }



        bool IsPvStringConnected(PvString pvString)
        {
            // Returns true as soon as any inverter reports that it contains the string, and false
            // for an empty inverter list.
            foreach (PvInverter i in PvInverters)
            {
                if (i.ContainsPvString(pvString))
                {
                    return true;
                }
            }

            return false;
        }

        public void DeletePvModule(PvModule pvm, PvString pvs)
        {
            using (new ScenarioSimulator.Suspender(m_Simulator))
            {
                // Removes from the string passed in, not from pvm.PvString, so the caller must
                // pass the string that really holds the module.
                pvs.PvModules.Remove_Reversible(pvm);
                m_Simulator.SetSystemDirty();
            }
        }

        public static ObservableCollection<PvString> ClonePvStrings(ObservableCollection<PvString> src)
        {
            // Builds a new collection of new PvString objects, one per source string, in the same
            // order; an empty source gives an empty collection.
            ObservableCollection<PvString> newBigGuy = new ObservableCollection<PvString>();

            foreach (var pvString in src)
            {
                newBigGuy.Add(new PvString(pvString));
            }

            return newBigGuy;
        }
        /// <summary>
        /// Upgrade whatever file it receives into the latest possible version
        /// of the source file format
        /// </summary>
        /// <param name="document"></param>
        /// <returns>document - the document upgraded to the latest format (version 1.3)</returns>
        public static XDocument Upgrade(XDocument document, Version versionInFile)
        {
            // The steps run in a chain: 1.1 or lower runs both, 1.2 runs only the second step, and
            // 1.3 passes through unchanged. Anything else throws. A three-part Version such as
            // 1.3.0 does not equal 1.3, so it also throws.
            if (versionInFile <= new Version(1, 1))
            {
                document = UpgradeFromVersion1_1To1_2(document);
                versionInFile = new Version(1, 2);
            }
            if (versionInFile <= new Version(1, 2))
            {
                document = UpgradeFromVersion1_2To1_3(document);
                versionInFile = new Version(1, 3);
            }
            if (versionInFile != new Version(1, 3))
                throw new System.IO.InvalidDataException("File version is not compatible with this upgrade method");

            return document;
        }

        /// <summary>
        /// Upgrades files of version 1.1 to version 1.2
        /// </summary>
        /// <param name="document"></param>
        /// <returns>document - the document with the changes required to be compatible with file version 1.2</returns>
        private static XDocument UpgradeFromVersion1_1To1_2(XDocument document)
        {
            // Needs a Design root with MountingModel and NoModuleZones children; the old zones
            // become the content of the first new layout plane.
            XElement designElem = document.Element("Design");
            XElement mountingElem = designElem.Element("MountingModel");

            // Move the no-module zones into the first layout plane
            XElement multiPvLayoutPlanes = new XElement("MultiPvLayoutPlanes",
                new XElement("PvLayoutPlane",
                    new XElement("NoModuleZones", designElem.Element("NoModuleZones").Elements())));
            designElem.Element("NoModuleZones").Remove();

            XElement userDataElem = mountingElem.Element("UserData");
            // A missing UserData element is created with one plane in Shed mode.
            if (userDataElem == null)
            {
                userDataElem = new XElement("UserData");
                userDataElem.Add(new XElement("NumPlanes", "1"));
                userDataElem.Add(new XElement("MountingMode", "Shed"));
                mountingElem.Add(userDataElem);
            }
            // The MountingMode match is not case-sensitive; Ground designs get LayoutMode Shed and
            // a plane count of 0, which the clamp below raises to 1.
            if (string.Compare(mountingElem.Element("UserData").Element("MountingMode").Value, "Ground", true) == 0)
            {
                mountingElem.Element("UserData").SetElementValue("LayoutMode", "Shed");
                mountingElem.Element("UserData").SetElementValue("NumPlanes", "0");
            }

            string numPlanesS = mountingElem.Element("UserData").Element("NumPlanes").Value;
            // The count is parsed with the invariant culture; a value that is not a number throws
            // FormatException.
            int numPlanes = int.Parse(numPlanesS, CultureInfo.InvariantCulture);
            if (numPlanes < 1)
            {
                numPlanes = 1;
            }
            // Starts at 1 because the first plane, holding the moved zones, already exists. For
            // example, NumPlanes 3 adds two empty planes.
            for (int i = 1; i < numPlanes; i++)
            {
                var temp = new XElement("PvLayoutPlane",
                new XElement("NoModuleZones"));

                multiPvLayoutPlanes.Add(temp);
            }

            // The old mounting children are copied under MountingData inside a new Mounting3dModel
            // element together with the planes.
            var mountingModel = new XElement("Mounting3dModel",
                new XElement("ShedRoofMountingModel",
                    new XElement("MountingData", mountingElem.Elements()),
                    multiPvLayoutPlanes));
            designElem.Add(mountingModel);

            // Update version number
            designElem.SetElementValue("MinorVersion", 2);

            return document;
        }

        /// <summary>
        /// Upgrades files of version 1.2 to version 1.3
        /// </summary>
        /// <param name="document"></param>
        /// <returns>document - the document with the changes required to be compatible with file version 1.3</returns>
        private static XDocument UpgradeFromVersion1_2To1_3(XDocument document)
        {
            XElement designElem = document.Element("Design");
            // Needs the path Design/Mounting/BuildingModel/Building, and a NoModuleZone with
            // Height and Width elements, whose text is copied verbatim.
            XElement buildingElem = designElem.Element("Mounting").Element("BuildingModel").Element("Building");

            XElement zoneElem = buildingElem.Element("NoModuleZone");
            string zoneHeight = zoneElem.Element("Height").Value;
            string zoneWidth = zoneElem.Element("Width").Value;

            // Describe the zone by its four corners
            XElement corner1 = new XElement("BuildingMonument", new XElement("Point",
                                                                new XElement("Height", 0),
                                                                new XElement("Length", 0)));
            XElement corner2 = new XElement("BuildingMonument", new XElement("Point",
                                                                new XElement("Height", zoneHeight),
                                                                new XElement("Length", 0)));
            XElement corner3 = new XElement("BuildingMonument", new XElement("Point",
                                                                new XElement("Height", 0),
                                                                new XElement("Length", zoneWidth)));
            XElement corner4 = new XElement("BuildingMonument", new XElement("Point",
                                                                new XElement("Height", zoneHeight),
                                                                new XElement("Length", zoneWidth)));
            // The corners are added in the order 1, 2, 4, 3, so the points go around the
            // rectangle: (0,0), (h,0), (h,w), (0,w).
            XElement monuments = new XElement("MountingExtendedData", corner1, corner2, corner4, corner3);
            buildingElem.Add(monuments);

            // Replace the corner heights by the lowest one
            double minimunHeightInWAvgM = 0;
            // ExtendedData is optional; without it the lowest point stays 0. With corner heights
            // 2.5, 1.8, 3.0 and 2.2 it becomes 1.8, and the ExtendedData element is removed.
            XElement extendedData = buildingElem.Element("ExtendedData");
            if (extendedData != null)
            {
                XElement heightsElem = extendedData.Element("CornerHeights");
                double height1 = double.Parse(heightsElem.Element("Corner1").Value, CultureInfo.InvariantCulture.NumberFormat);
                double height2 = double.Parse(heightsElem.Element("Corner2").Value, CultureInfo.InvariantCulture.NumberFormat);
                double height3 = double.Parse(heightsElem.Element("Corner3").Value, CultureInfo.InvariantCulture.NumberFormat);
                double height4 = double.Parse(heightsElem.Element("Corner4").Value, CultureInfo.InvariantCulture.NumberFormat);
                minimunHeightInWAvgM = Math.Min(Math.Min(Math.Min(height1, height2), height3), height4);
                extendedData.Remove();
            }

            // LINQ to XML writes the double culture-invariantly, for example 1.8 rather than 1,8.
            XElement lowestPointInWAvgM = new XElement("LowestPointInWAvgM", minimunHeightInWAvgM);
            buildingElem.Add(lowestPointInWAvgM);

            // Update version number
            designElem.SetElementValue("MinorVersion", 3);

            return document;
        }
    }
}
