/*
 * Read-only contracts describe PV module and inverter equipment specifications and the
 * per-interval insolation values that a simulation reads. Each numeric specification is an
 * EquipmentData<double>, so a consumer can use it directly as a double through the implicit
 * conversion while still checking its Type to tell user-set, defaulted and no-data values apart.
 * IPvSimulation.ComputeSystemAc receives lists of module and inverter definitions together with a
 * year of insolation items.
 */
namespace PvEngineInterface
{
    public interface IPvModuleDef
    {
        string Manufacturer
        {
            get;
        }

        string Model
        {
            get;
        }

        /// <summary>
        /// The implicit conversion to double returns the stored value even when Type is NoData, and
        /// throws on a null EquipmentData, so code that cares about validity must check Type before
        /// using the number.
        /// </summary>
        EquipmentData<double> InstallationHeight
        {
            get;
        }

        EquipmentData<double> ModuleLength
        {
            get;
        }

        EquipmentData<double> ModuleWidth
        {
            get;
        }

        EquipmentData<double> ModuleHeight
        {
            get;
        }

        EquipmentData<double> ModulePowerWattPeak
        {
            get;
        }

        EquipmentData<double> ModulePowerToleranceUpper
        {
            get;
        }

        EquipmentData<double> ModulePowerToleranceLower
        {
            get;
        }

        EquipmentData<double> ModuleMaxPowerVolt
        {
            get;
        }

        EquipmentData<double> ModuleMaxPowerCurrent
        {
            get;
        }

        EquipmentData<double> OpenCircuitVolt
        {
            get;
        }

        EquipmentData<double> ShortCircuitCurrent
        {
            get;
        }

        EquipmentData<double> MaxPowerTempCoef
        {
            get;
        }

        EquipmentData<double> OpenCircuitVoltTemp
        {
            get;
        }

        EquipmentData<double> NominalOperCellTemp
        {
            get;
        }
        
        EquipmentData<double> MaxSysVolt
        {
            get;
        }

        EquipmentData<double> MaxSysCurrent
        {
            get;
        }
    }

    /// <summary>
    /// Only getters are declared, so each implementation decides how values are supplied;
    /// Manufacturer and Model are plain strings with no DataType.
    /// </summary>
    public interface IPvInverterDef
    {
        string Manufacturer
        {
            get;
        }

        string Model
        {
            get;
        }

        EquipmentData<double> MaxInputV
        {
            get;
        }

        EquipmentData<double> MaxVoltDC
        {
            get;
        }

        EquipmentData<double> MinInputV
        {
            get;
        }

        EquipmentData<double> MaxPowerDC
        {
            get;
        }

        EquipmentData<double> MaxPowerAC
        {
            get;
        }

        EquipmentData<double> EtaWeightedEff
        {
            get;
        }

        EquipmentData<double> PowerRating
        {
            get;

        }

        EquipmentData<double> CecWeightedEff
        {
            get;
        }
    }

    /// <summary>
    /// ComputeSystemAc receives these items as an ISunYear, so each ISunDay Intervals array holds
    /// one item per time interval of that day.
    /// </summary>
    public interface ISunDayInsolationIntervalItem
    {
        /// <summary>
        /// Direct plus diffuse insolation on a tilted surface, per Pertez's 1987 paper
        /// </summary>
        double DirectPlusDiffuseIncidentInsolation { get; }

        /// <summary>
        /// Diffuse insolation on a tilted surface, per Pertez's 1987 paper
        /// </summary>
        double DiffuseIncidentInsolation { get; }
    }
} //end namespace
