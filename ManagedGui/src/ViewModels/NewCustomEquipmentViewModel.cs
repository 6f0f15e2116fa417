/*
 * Backs a dialog for entering a custom module or inverter. Every editable parameter is a bindable
 * property, filled either from fixed defaults or from an existing Equipment's text data fields,
 * and the values are later turned back into a new Equipment of the same kind. The equipment given
 * to or created by the constructor fixes EquipmentType for the object's lifetime, and both the
 * loading switch and GetEquipment branch on it. Loading parses each parameter by row index through
 * GetDoubleValue, and GetEquipment writes the same row indices back as invariant-culture strings.
 * The two save commands are created lazily and are enabled only while a Name is present, subject
 * to an optional external veto.
 */
using System;
using System.Globalization;
using System.Windows.Input;
using ManagedCore;
using ManagedGui.MvvmFoundation;

namespace ManagedGui.ViewModels
{
    public class NewCustomEquipmentViewModel : ViewModelBase
    {
        /// <summary>
        /// Signature of the optional external veto used by both can-save checks; when it returns
        /// false, both commands are disabled whatever the Name holds.
        /// </summary>
        public delegate bool CanExecute();

        /// <summary>
        /// Source equipment, set once in a constructor; its runtime type alone decides
        /// EquipmentType. GetEquipment never replaces it and stores its own result in the separate
        /// equipment field.
        /// </summary>
        private readonly Equipment _equipment;
        /// <summary>
        /// Parameter backing fields. Each gets a default in both constructors and afterwards
        /// changes only through its property setter, so bindings are notified of every later
        /// change.
        /// </summary>
        private double _currentAtMpp;
        private double _depth;
        private double _length;
        private double _lowerPowerTolerance;
        private string _name;
        private double _noct;
        private double _nominalPower;
        private string _notes;
        private double _openCircuitVoltage;
        private double _shortCircuitCurrent;
        private double _temperatureCoefNominalPower;
        private double _temperatureCoefOpenCircuitVoltage;
        private double _upperPowerTolerance;
        private double _voltageAtMpp;
        private double _width;
        private double _euroEtaWeightedEfficiency;
        /// <summary>
        /// The grid range and frequency fields get no constructor default and start at 0.
        /// </summary>
        private double _gridFrequencyLower;
        private double _gridFrequencyUpper;
        private double _gridVoltageRangeLower;
        private double _gridVoltageRangeUpper;
        private double _maxCurrentDc;
        private double _maxDcPower;
        private double _maxDcVoltage;
        private double _maxEfficiency;
        private double _maxOperatingVoltage;
        private double _maxPowerAc;
        private double _minOperatingVoltage;
        private double _nominalDcPower;
        private double _numberOfInputsDc;
        private double _numberOfMppTrackers;
        /// <summary>
        /// Cached on first read of SaveAsCustomEquipmentCommand so that every binding receives the
        /// same instance.
        /// </summary>
        private RelayCommand _saveAsCustomEquipmentCommand;
        /// <summary>
        /// Storage behind the EquipmentPath property.
        /// </summary>
        private string _saveFile;
        /// <summary>
        /// Cached on first read of SaveCustomEquipmentCommand, in the same way as the save-as
        /// command.
        /// </summary>
        private RelayCommand _saveCustomEquipmentCommand;
        private CanExecute _canExecute;
        private DialogResult _result;
        /// <summary>
        /// Receives the Equipment built by GetEquipment; it stays null until the first call and is
        /// distinct from _equipment, which keeps the source.
        /// </summary>
        private Equipment equipment;

        /// <summary>
        /// Starts a blank entry of the given kind. All parameters get the defaults below, while
        /// Name, Notes and EquipmentPath stay null, so both commands remain disabled until a Name
        /// is entered. Any kind other than Module or Inverter throws ArgumentOutOfRangeException.
        /// </summary>
        public NewCustomEquipmentViewModel(Equipment.EquipmentType equipmentType)
        {
            // Fields are assigned directly rather than through properties, so no change
            // notifications fire during construction.
            _currentAtMpp = 5;
            _depth = 50;
            _length = 1500;
            _lowerPowerTolerance = -3;
            _noct = 45;
            _nominalPower = 200;
            _openCircuitVoltage = 50;
            _shortCircuitCurrent = 5.5;
            _temperatureCoefNominalPower = -.5;
            _temperatureCoefOpenCircuitVoltage = -.3;
            _upperPowerTolerance = 3;
            _voltageAtMpp = 40;
            _width = 1000;
            _euroEtaWeightedEfficiency = 92;
            _maxCurrentDc = 15;
            _maxDcPower = 3200;
            _maxDcVoltage = 600;
            _maxEfficiency = 96.6;
            _maxOperatingVoltage = 500;
            _maxPowerAc = 3200;
            _minOperatingVoltage = 250;
            _nominalDcPower = 3200;
            _numberOfInputsDc = 2;
            _numberOfMppTrackers = 1;
            switch (equipmentType)
            {
                case Equipment.EquipmentType.Module:
                    _equipment = new ModuleDefinition();
                    break;
                case Equipment.EquipmentType.Inverter:
                    _equipment = new InverterDefinition();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Starts from an existing equipment, which must not be null because its Model is read
        /// right away. The defaults are assigned first, so the parameters of the other kind keep a
        /// value. Model, Notes and EquipmentPath are copied only when non-empty, so an empty Model
        /// leaves Name null and both commands disabled.
        /// </summary>
        public NewCustomEquipmentViewModel(Equipment equipment)
        {
            _currentAtMpp = 5;
            _depth = 50;
            _length = 1500;
            _lowerPowerTolerance = -3;
            _noct = 45;
            _nominalPower = 200;
            _openCircuitVoltage = 50;
            _shortCircuitCurrent = 5.5;
            _temperatureCoefNominalPower = -.5;
            _temperatureCoefOpenCircuitVoltage = -.3;
            _upperPowerTolerance = 3;
            _voltageAtMpp = 40;
            _width = 1000;
            _euroEtaWeightedEfficiency = 92;
            _maxCurrentDc = 15;
            _maxDcPower = 3200;
            _maxDcVoltage = 600;
            _maxEfficiency = 96.6;
            _maxOperatingVoltage = 500;
            _maxPowerAc = 3200;
            _minOperatingVoltage = 250;
            _nominalDcPower = 3200;
            _numberOfInputsDc = 2;
            _numberOfMppTrackers = 1;
            _equipment = equipment;
            if (!string.IsNullOrEmpty(_equipment.Model))
            {
                Name = _equipment.Model;
            }
            if (!string.IsNullOrEmpty(_equipment.Notes))
            {
                Notes = _equipment.Notes;
            }
            if (!string.IsNullOrEmpty(_equipment.EquipmentPath))
            {
                EquipmentPath = _equipment.EquipmentPath;
            }
            // Values go through the property setters, so bindings are notified. A row whose data
            // and header default are both empty loads as NaN. The row indices here must match
            // those GetEquipment writes, or a save followed by a reload would shift values between
            // parameters.
            switch (EquipmentType)
            {
                case Equipment.EquipmentType.Module:
                    NominalPower = GetDoubleValue(_equipment, 2);
                    VoltageAtMpp = GetDoubleValue(_equipment, 3);
                    CurrentAtMpp = GetDoubleValue(_equipment, 4);
                    OpenCircuitVoltage = GetDoubleValue(_equipment, 5);
                    ShortCircuitCurrent = GetDoubleValue(_equipment, 6);
                    UpperPowerTolerance = GetDoubleValue(_equipment, 9);
                    LowerPowerTolerance = GetDoubleValue(_equipment, 10);
                    TemperatureCoefNominalPower = GetDoubleValue(_equipment, 11);
                    TemperatureCoefOpenCircutVoltage = GetDoubleValue(_equipment, 12);
                    Length = GetDoubleValue(_equipment, 13);
                    Width = GetDoubleValue(_equipment, 14);
                    Depth = GetDoubleValue(_equipment, 15);
                    Noct = GetDoubleValue(_equipment, 16);
                    break;
                case Equipment.EquipmentType.Inverter:
                    MaxDcPower = GetDoubleValue(_equipment, 2);
                    NominalDcPower = GetDoubleValue(_equipment, 3);
                    MaxDcVoltage = GetDoubleValue(_equipment, 4);
                    MinOperatingVoltage = GetDoubleValue(_equipment, 5);
                    MaxOperatingVoltage = GetDoubleValue(_equipment, 6);
                    MaxCurrentDc = GetDoubleValue(_equipment, 7);
                    MaxPowerAc = GetDoubleValue(_equipment, 8);
                    MaxEfficiency = GetDoubleValue(_equipment, 10);
                    EuroEtaWeightedEfficiency = GetDoubleValue(_equipment, 11);
                    NumberOfInputsDc = GetDoubleValue(_equipment, 13);
                    NumberOfMppTrackers = GetDoubleValue(_equipment, 14);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Null means no veto; when set, it is called on every can-execute check of both commands.
        /// </summary>
        public CanExecute CanExecuteDelegate
        {
            get { return _canExecute; }
            set { _canExecute = value; }
        }

        /// <summary>
        /// Plain storage for the dialog outcome. Nothing in this class assigns it, so it holds
        /// None, the enum's zero value, unless a caller sets it.
        /// </summary>
        public DialogResult Result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Holds the last result of GetEquipment. Setting it does not change EquipmentType, which
        /// keeps following the equipment given to the constructor.
        /// </summary>
        public Equipment Equipment
        {
            get { return equipment; }
            set { equipment = value; }
        }

        public enum DialogResult
        {
            None,
            Save,
            SaveAs
        }

        /// <summary>
        /// Its emptiness decides both can-save checks, and GetEquipment writes it into data row 0.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// Raises the notification with a literal name, so renaming this property also needs that
        /// string changed.
        /// </summary>
        public string Notes
        {
            get { return _notes; }
            set
            {
                _notes = value;
                OnPropertyChanged("Notes");
            }
        }

        /// <summary>
        /// Saving in place is enabled only when a file exists at this path. GetEquipment copies the
        /// path onto the equipment it builds.
        /// </summary>
        public string EquipmentPath
        {
            get { return _saveFile; }
            set
            {
                _saveFile = value;
                OnPropertyChanged(nameof(EquipmentPath));
            }
        }

        /// <summary>
        /// Worked out on every read from the runtime type of _equipment: ModuleDefinition gives
        /// Module, InverterDefinition gives Inverter, and any other type throws ArgumentException.
        /// The second constructor and GetEquipment both rely on it.
        /// </summary>
        public Equipment.EquipmentType EquipmentType
        {
            get
            {
                if (_equipment is ModuleDefinition)
                    return Equipment.EquipmentType.Module;
                if (_equipment is InverterDefinition)
                    return Equipment.EquipmentType.Inverter;
                throw new ArgumentException("Unknown equipment type");
            }
        }

        /// <summary>
        /// Loaded from row 2 for modules. GetEquipment writes it back without the NaN check that
        /// most module rows get, so it is always written as a formatted number.
        /// </summary>
        public double NominalPower
        {
            get { return _nominalPower; }
            set
            {
                _nominalPower = value;
                OnPropertyChanged(nameof(NominalPower));
            }
        }

        public double VoltageAtMpp
        {
            get { return _voltageAtMpp; }
            set
            {
                _voltageAtMpp = value;
                OnPropertyChanged(nameof(VoltageAtMpp));
            }
        }

        public double CurrentAtMpp
        {
            get { return _currentAtMpp; }
            set
            {
                _currentAtMpp = value;
                OnPropertyChanged(nameof(CurrentAtMpp));
            }
        }

        public double OpenCircuitVoltage
        {
            get { return _openCircuitVoltage; }
            set
            {
                _openCircuitVoltage = value;
                OnPropertyChanged(nameof(OpenCircuitVoltage));
            }
        }

        public double ShortCircuitCurrent
        {
            get { return _shortCircuitCurrent; }
            set
            {
                _shortCircuitCurrent = value;
                OnPropertyChanged(nameof(ShortCircuitCurrent));
            }
        }

        public double UpperPowerTolerance
        {
            get { return _upperPowerTolerance; }
            set
            {
                _upperPowerTolerance = value;
                OnPropertyChanged(nameof(UpperPowerTolerance));
            }
        }

        public double LowerPowerTolerance
        {
            get { return _lowerPowerTolerance; }
            set
            {
                _lowerPowerTolerance = value;
                OnPropertyChanged(nameof(LowerPowerTolerance));
            }
        }

        public double TemperatureCoefNominalPower
        {
            get { return _temperatureCoefNominalPower; }
            set
            {
                _temperatureCoefNominalPower = value;
                OnPropertyChanged(nameof(TemperatureCoefNominalPower));
            }
        }

        public double TemperatureCoefOpenCircutVoltage
        {
            get { return _temperatureCoefOpenCircuitVoltage; }
            set
            {
                _temperatureCoefOpenCircuitVoltage = value;
                OnPropertyChanged(nameof(TemperatureCoefOpenCircutVoltage));
            }
        }

        public double Length
        {
            get { return _length; }
            set
            {
                _length = value;
                OnPropertyChanged(nameof(Length));
            }
        }

        public double Width
        {
            get { return _width; }
            set
            {
                _width = value;
                OnPropertyChanged(nameof(Width));
            }
        }

        public double Depth
        {
            get { return _depth; }
            set
            {
                _depth = value;
                OnPropertyChanged(nameof(Depth));
            }
        }

        public double Noct
        {
            get { return _noct; }
            set
            {
                _noct = value;
                OnPropertyChanged(nameof(Noct));
            }
        }

        public double MaxDcPower
        {
            get { return _maxDcPower; }
            set
            {
                _maxDcPower = value;
                OnPropertyChanged(nameof(MaxDcPower));
            }
        }

        public double NominalDcPower
        {
            get { return _nominalDcPower; }
            set
            {
                _nominalDcPower = value;
                OnPropertyChanged(nameof(NominalDcPower));
            }
        }

        public double MaxDcVoltage
        {
            get { return _maxDcVoltage; }
            set
            {
                _maxDcVoltage = value;
                OnPropertyChanged(nameof(MaxDcVoltage));
            }
        }

        public double MinOperatingVoltage
        {
            get { return _minOperatingVoltage; }
            set
            {
                _minOperatingVoltage = value;
                OnPropertyChanged(nameof(MinOperatingVoltage));
            }
        }

        public double MaxOperatingVoltage
        {
            get { return _maxOperatingVoltage; }
            set
            {
                _maxOperatingVoltage = value;
                OnPropertyChanged(nameof(MaxOperatingVoltage));
            }
        }

        public double MaxCurrentDc
        {
            get { return _maxCurrentDc; }
            set
            {
                _maxCurrentDc = value;
                OnPropertyChanged(nameof(MaxCurrentDc));
            }
        }

        public double MaxPowerAc
        {
            get { return _maxPowerAc; }
            set
            {
                _maxPowerAc = value;
                OnPropertyChanged(nameof(MaxPowerAc));
            }
        }

        public double GridVoltageRangeLower
        {
            get { return _gridVoltageRangeLower; }
            set
            {
                _gridVoltageRangeLower = value;
                OnPropertyChanged(nameof(GridVoltageRangeLower));
            }
        }

        public double GridVoltageRangeUpper
        {
            get { return _gridVoltageRangeUpper; }
            set
            {
                _gridVoltageRangeUpper = value;
                OnPropertyChanged(nameof(GridVoltageRangeUpper));
            }
        }

        public double GridFrequencyLower
        {
            get { return _gridFrequencyLower; }
            set
            {
                _gridFrequencyLower = value;
                OnPropertyChanged(nameof(GridFrequencyLower));
            }
        }

        public double GridFrequencyUpper
        {
            get { return _gridFrequencyUpper; }
            set
            {
                _gridFrequencyUpper = value;
                OnPropertyChanged(nameof(GridFrequencyUpper));
            }
        }

        public double MaxEfficiency
        {
            get { return _maxEfficiency; }
            set
            {
                _maxEfficiency = value;
                OnPropertyChanged(nameof(MaxEfficiency));
            }
        }

        public double EuroEtaWeightedEfficiency
        {
            get { return _euroEtaWeightedEfficiency; }
            set
            {
                _euroEtaWeightedEfficiency = value;
                OnPropertyChanged(nameof(EuroEtaWeightedEfficiency));
            }
        }

        /// <summary>
        /// Held as a double like every other parameter. It is loaded from inverter row 13 and
        /// written back without a NaN check.
        /// </summary>
        public double NumberOfInputsDc
        {
            get { return _numberOfInputsDc; }
            set
            {
                _numberOfInputsDc = value;
                OnPropertyChanged(nameof(NumberOfInputsDc));
            }
        }

        /// <summary>
        /// Loaded from inverter row 14; NaN is written back as an empty string.
        /// </summary>
        public double NumberOfMppTrackers
        {
            get { return _numberOfMppTrackers; }
            set
            {
                _numberOfMppTrackers = value;
                OnPropertyChanged(nameof(NumberOfMppTrackers));
            }
        }

        /// <summary>
        /// The command runs SaveAsCustomEquipment, and CanSaveOrSaveAsCustomEquipment decides
        /// whether it is enabled.
        /// </summary>
        public ICommand SaveAsCustomEquipmentCommand
        {
            get
            {
                return _saveAsCustomEquipmentCommand ??
                       (_saveAsCustomEquipmentCommand =
                        new RelayCommand(SaveAsCustomEquipment, CanSaveOrSaveAsCustomEquipment));
            }
        }

        private void SaveAsCustomEquipment()
        {
        }

        /// <summary>
        /// The veto delegate is asked first, so a veto disables the command even when a Name is
        /// set. Otherwise any non-empty Name enables it, with no check of EquipmentPath.
        /// </summary>
        private bool CanSaveOrSaveAsCustomEquipment()
        {
            if (CanExecuteDelegate != null && !CanExecuteDelegate())
            {
                return false;
            }
            return !string.IsNullOrEmpty(Name);
        }

        /// <summary>
        /// Built and cached in the same way as the save-as command, but gated by the stricter
        /// CanSaveCustomEquipment.
        /// </summary>
        public ICommand SaveCustomEquipmentCommand
        {
            get
            {
                return _saveCustomEquipmentCommand ??
                       (_saveCustomEquipmentCommand =
                        new RelayCommand(SaveCustomEquipment, CanSaveCustomEquipment));
            }
        }

        private void SaveCustomEquipment()
        {
        }

        /// <summary>
        /// Same veto and Name rules as save-as, plus File.Exists on EquipmentPath. File.Exists
        /// returns false for a null or empty path, so a blank new entry can only be saved-as, not
        /// saved in place.
        /// </summary>
        private bool CanSaveCustomEquipment()
        {
            if (CanExecuteDelegate != null && !CanExecuteDelegate())
            {
                return false;
            }
            return !string.IsNullOrEmpty(Name) && System.IO.File.Exists(EquipmentPath);
        }

        /// <summary>
        /// Parses one row of an equipment's text data into a double; row must be a valid index into
        /// both DataFields and HeaderFields. An empty cell falls back to the header's DefaultValue,
        /// parsed with invariant culture, and gives NaN when that is empty too. A non-empty cell is
        /// parsed with invariant culture unless it contains the character tested below, in which
        /// case en-GB rules apply. Text that does not parse makes double.Parse throw, so a bad cell
        /// fails the constructor. Example: cell "" with default "3" gives 3.0, and cell "" with
        /// default "" gives NaN.
        /// </summary>
        private static double GetDoubleValue(Equipment equipment, int row)
        {
            var data = equipment.DataFields[row];
            var header = equipment.HeaderFields[row];
            if (string.IsNullOrEmpty(data))
            {
                if (string.IsNullOrEmpty(header.DefaultValue))
                    return double.NaN;
                return double.Parse(header.DefaultValue, CultureInfo.InvariantCulture);
            }
            // The culture is chosen per cell, so cells of one equipment can be parsed under
            // different rules.
            var culture = CultureInfo.InvariantCulture;
            if (data.Contains("є"))
                culture = CultureInfo.GetCultureInfo("en-GB");
            return double.Parse(data, culture);
        }

        private static double[] GetRangeValue(Equipment equipment, int row)
        {
            var result = new[] {0.0, 0.0};
            var data = equipment.DataFields[row];
            if (string.IsNullOrEmpty(data))
            {
                return result;
            }
            var culture = CultureInfo.InvariantCulture;
            if (data.Contains("є"))
                culture = CultureInfo.GetCultureInfo("en-GB");
            var dataArray = data.Split('-');
            result[0] = double.Parse(dataArray[0].Trim(), culture);
            result[1] = double.Parse(dataArray[1].Trim(), culture);
            return result;
        }

        /// <summary>
        /// Builds a fresh Custom-source equipment of the same kind as the source, copies Notes and
        /// EquipmentPath, and writes Name and each loaded parameter into the rows the second
        /// constructor reads. The source equipment is left unchanged. Each call creates a new
        /// instance and replaces the previous one held in Equipment.
        /// </summary>
        public Equipment GetEquipment()
        {
            switch (EquipmentType)
            {
                case Equipment.EquipmentType.Module:
                    var moduleCustom = new ModuleDefinition();
                    moduleCustom.Source = Equipment.EquipmentSource.Custom;
                    moduleCustom.Notes = Notes;
                    moduleCustom.EquipmentPath = EquipmentPath;

                    // The cast yields the same instance, so writes through m land in moduleCustom.
                    var m = moduleCustom as ModuleDefinition;
                    m.DataFields[0] = Name;
                    // Row 1 gets a fixed code rather than a user value.
                    m.DataFields[1] = "M0";
                    // Rows without a NaN check write the held value as it is. For the guarded rows
                    // below, NaN becomes an empty string, the same form GetDoubleValue turns back
                    // into the header default or NaN. Example: a NaN Length writes "" to row 13,
                    // and a reload of that row yields the header default or NaN again.
                    m.DataFields[2] = NominalPower.ToString(CultureInfo.InvariantCulture);
                    m.DataFields[11] = TemperatureCoefNominalPower.ToString(CultureInfo.InvariantCulture);
                    m.DataFields[15] = Depth.ToString(CultureInfo.InvariantCulture);
                    m.DataFields[16] = Noct.ToString(CultureInfo.InvariantCulture);
                    m.DataFields[12] = double.IsNaN(TemperatureCoefOpenCircutVoltage)
                        ? string.Empty
                        : TemperatureCoefOpenCircutVoltage.ToString(CultureInfo.InvariantCulture);
                    m.DataFields[13] = double.IsNaN(Length) ? string.Empty : Length.ToString(CultureInfo.InvariantCulture);
                    m.DataFields[14] = double.IsNaN(Width) ? string.Empty : Width.ToString(CultureInfo.InvariantCulture);
                    m.DataFields[3] = double.IsNaN(VoltageAtMpp)
                        ? string.Empty
                        : VoltageAtMpp.ToString(CultureInfo.InvariantCulture);
                    m.DataFields[4] = double.IsNaN(CurrentAtMpp)
                        ? string.Empty
                        : CurrentAtMpp.ToString(CultureInfo.InvariantCulture);
                    m.DataFields[5] = double.IsNaN(OpenCircuitVoltage)
                        ? string.Empty
                        : OpenCircuitVoltage.ToString(CultureInfo.InvariantCulture);
                    m.DataFields[6] = double.IsNaN(ShortCircuitCurrent)
                        ? string.Empty
                        : ShortCircuitCurrent.ToString(CultureInfo.InvariantCulture);
                    m.DataFields[9] = double.IsNaN(UpperPowerTolerance)
                        ? string.Empty
                        : UpperPowerTolerance.ToString(CultureInfo.InvariantCulture);
                    m.DataFields[10] = double.IsNaN(LowerPowerTolerance)
                        ? string.Empty
                        : LowerPowerTolerance.ToString(CultureInfo.InvariantCulture);
                    // Stored before returning, so the Equipment property and the return value
                    // refer to the same object.
                    Equipment = moduleCustom;
                    return moduleCustom;
                // Mirrors the module branch with the inverter layout used by the second
                // constructor. Rows 0 to 8, 10, 11, 13 and 14 are written, and row 1 gets its own
                // fixed code.
                case Equipment.EquipmentType.Inverter:
                    var inverterCustom = new InverterDefinition();
                    inverterCustom.Source = Equipment.EquipmentSource.Custom;
                    inverterCustom.Notes = Notes;
                    inverterCustom.EquipmentPath = EquipmentPath;
                    var p = inverterCustom as InverterDefinition;
                    p.DataFields[0] = Name;
                    p.DataFields[1] = "P0";
                    p.DataFields[8] = double.IsNaN(MaxPowerAc)
                        ? string.Empty
                        : MaxPowerAc.ToString(CultureInfo.InvariantCulture);
                    // EuroEtaWeightedEfficiency and NumberOfInputsDc have no NaN guard, so they
                    // are always written as formatted numbers, while the other inverter parameters
                    // turn NaN into an empty string.
                    p.DataFields[11] = EuroEtaWeightedEfficiency.ToString(CultureInfo.InvariantCulture);
                    p.DataFields[2] = double.IsNaN(MaxDcPower)
                        ? string.Empty
                        : MaxDcPower.ToString(CultureInfo.InvariantCulture);
                    p.DataFields[4] = double.IsNaN(MaxDcVoltage)
                        ? string.Empty
                        : MaxDcVoltage.ToString(CultureInfo.InvariantCulture);
                    p.DataFields[5] = double.IsNaN(MinOperatingVoltage)
                        ? string.Empty
                        : MinOperatingVoltage.ToString(CultureInfo.InvariantCulture);
                    p.DataFields[6] = double.IsNaN(MaxOperatingVoltage)
                        ? string.Empty
                        : MaxOperatingVoltage.ToString(CultureInfo.InvariantCulture);
                    p.DataFields[7] = double.IsNaN(MaxCurrentDc)
                        ? string.Empty
                        : MaxCurrentDc.ToString(CultureInfo.InvariantCulture);
                    p.DataFields[13] = NumberOfInputsDc.ToString(CultureInfo.InvariantCulture);
                    p.DataFields[3] = double.IsNaN(NominalDcPower)
                        ? string.Empty
                        : NominalDcPower.ToString(CultureInfo.InvariantCulture);
                    p.DataFields[14] = double.IsNaN(NumberOfMppTrackers)
                        ? string.Empty
                        : NumberOfMppTrackers.ToString(CultureInfo.InvariantCulture);
                    p.DataFields[10] = double.IsNaN(MaxEfficiency)
                        ? string.Empty
                        : MaxEfficiency.ToString(CultureInfo.InvariantCulture);
                    Equipment = inverterCustom;
                    return inverterCustom;
                // EquipmentType already throws ArgumentException for any type other than the two
                // handled here, so this branch serves only as a fallback.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
