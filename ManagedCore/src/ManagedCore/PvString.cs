using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace ManagedCore
{
    /// <summary>
    /// A string of modules wired in series to one DC input of an inverter. A string that is not
    /// connected is kept in the design but left out of the simulated system.
    /// </summary>
    [Serializable]
    public class PvString : PropertyChangeNotifier<PvString>
    {
        /// <summary>
        /// The direction in which modules are taken when strings are filled automatically.
        /// </summary>
        public enum PvStringOrientation
        {
            Horizontal,
            Vertical
        }

        private ObservableCollection<PvModule> _pvModules = new ObservableCollection<PvModule>();
        private bool _isConnected = true;
        private bool _usesSolarMagic;

        /// <summary>
        /// For XML deserialization; UpdateMissingDeserializeParams restores the rest.
        /// </summary>
        public PvString()
        {
        }

        public PvString(Scenario scenario)
        {
            Scenario = scenario;
        }

        /// <summary>
        /// A copy with the same settings whose module list is a new collection of the same modules.
        /// </summary>
        public PvString(PvString source)
        {
            Scenario = source.Scenario;
            _isConnected = source._isConnected;
            _usesSolarMagic = source._usesSolarMagic;
            _pvModules = new ObservableCollection<PvModule>(source._pvModules);
        }

        [XmlIgnore]
        public Scenario Scenario { get; set; }

        public ObservableCollection<PvModule> PvModules
        {
            get { return _pvModules; }
            set { _pvModules = value; }
        }

        [XmlIgnore]
        public bool ContainsPvModules
        {
            get { return _pvModules.Count > 0; }
        }

        public bool IsConnected
        {
            get { return _isConnected; }
            set
            {
                // While a load is still reading the string there is no scenario: store only.
                if (Scenario == null)
                {
                    _isConnected = value;
                    return;
                }
                using (new ScenarioSimulator.Suspender(Scenario.Simulator))
                {
                    _isConnected = value;
                    Scenario.Simulator.SetSystemDirty();
                    Notify(s => s.IsConnected);
                }
            }
        }

        /// <summary>
        /// Sets the connection without marking the system dirty or notifying, for a string that is
        /// still being built.
        /// </summary>
        [XmlIgnore]
        public bool IsConnectedNoUpdate
        {
            get { return _isConnected; }
            set { _isConnected = value; }
        }

        public bool UsesSolarMagic
        {
            get { return _usesSolarMagic; }
            set
            {
                // While a load is still reading the string there is no scenario: store only.
                if (Scenario == null)
                {
                    _usesSolarMagic = value;
                    return;
                }
                using (new ScenarioSimulator.Suspender(Scenario.Simulator))
                {
                    _usesSolarMagic = value;
                    Scenario.Simulator.SetSystemDirty();
                    Notify(s => s.UsesSolarMagic);
                }
            }
        }

        /// <summary>
        /// After a load: gives the string its scenario, and each module its scenario, layout
        /// plane, the scenario's module definition and this string, none of which are saved.
        /// </summary>
        public void UpdateMissingDeserializeParams(Scenario s, PvLayoutPlane layoutPlane)
        {
            Scenario = s;
            foreach (PvModule pvm in _pvModules)
            {
                pvm.UpdateMissingDeserializeParams(s, layoutPlane, s.ModuleDefinition, this);
            }
        }
    }
}
