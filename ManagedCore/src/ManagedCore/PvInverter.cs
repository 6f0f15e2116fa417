/*
 * Models one inverter in a PV layout: its definition, one DC connection per DC input, the strings
 * and modules on those connections, simulation results, and the values and messages of electrical
 * limit checks. The constructors create the month labels, empty result arrays and connection list;
 * the definition constructor adds one connection per DC input. StringModules regroups every module
 * into new equal-length strings, choosing modules row by row through GetWestToEastPosModule, and
 * spreads the strings over the connections. UpdateSimulationResults copies buffered warnings and,
 * if SystemStatus is PvSystemOk, the buffered hourly output, then sums it into monthly,
 * daily-average and annual figures. PerformElectricalChecks clears the limit-check warnings and
 * runs its checks, and SetInverterErrorText turns the warnings into the message properties. Most
 * setters pass Notify a lambda that selects their property, and two of them also record the change
 * in Transaction.
 */
namespace ManagedCore
{
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using System.Linq.Expressions;
	using Expression = System.Linq.Expressions.Expression;
	using System.Windows;
	using BelroVel;
	using ManagedLocale;
	using PvEngineInterface;
	using Reversible;
	using Reversible.Extensions;
	using static ManagedCore.ScenarioSimulator;
	using System;
	using System.Xml.Serialization;

	/// <summary>
	/// This class contains all Pv Inverter Definition information.
	/// </summary>
	[Serializable]
	public partial class PvInverter : PropertyChangeNotifier<PvInverter>
	{
		#region Fields
		/// <summary>
		/// Twelve entries, one per month, indexed like HourlyAcOutput.Months. Each holds that
		/// month's total divided by its actual day count. All are null until
		/// UpdateSimulationResults runs with SystemStatus equal to PvSystemOk.
		/// </summary>
		private readonly MonthlyPowerData[] _DailyAvgForMonthPower;
		/// <summary>
		/// Twelve monthly energy totals, set in the same UpdateSimulationResults pass as
		/// _DailyAvgForMonthPower and labelled from _Months at the same index.
		/// </summary>
		private readonly MonthlyPowerData[] _MonthlyTotalPower;
		/// <summary>
		/// Localized month labels loaded once per instance. Index i labels MonthlyTotalPower[i] and
		/// DailyAvgForMonthPower[i].
		/// </summary>
		private readonly string[] _Months;
		private double _AnnualAcOutput;
		/// <summary>
		/// Warnings from a simulation run, held here until UpdateSimulationResults copies them into
		/// _SystemWarningInfo.
		/// </summary>
		private ObservableCollection<SystemWarningInfo> _BufferedSystemWarningInfo;
		private InverterDefinition m_InverterDefinition;
		private ObservableCollection<SystemWarningInfo> _LimitCheckSystemWarningInfo;
		/// <summary>
		/// Holds one entry per DC input. The definition constructor fills it. The parameterless
		/// constructor leaves it empty, for deserialization or the setter to fill.
		/// </summary>
		private List<PvInverterDcConnection> _PvInverterDcConnections;
		private ObservableCollection<SystemWarningInfo> _SystemWarningInfo;
		private Status _AcStatus;
		private int _MinNumberOfModulesPerString;
		private bool _AllowEditNumberOfModulesPerString;
		private int _ErrorRangeMax;
		private int _ErrorRangeMin;
		private double _Idc;
		private string _IdcErrorMsg;
		private int _MaxNumberOfModulesPerString;
		private int _NumberOfModulesPerString;
		private bool _NumberOfModulesPerStringValid;
		private double _Pac;
		private string _PacErrorMsg;
		private double _Pdc;
		private string _PdcErrorMsg;
		private PvString.PvStringOrientation _PvStringOrientation;
		private double _VMax;
		private string _VMaxErrorMsg;
		private double _VMin;
		private string _VMinErrorMsg;
		/// <summary>
		/// Backs the VocMax property, despite its name.
		/// </summary>
		private double _VmaxVoc;
		private string _VocMaxErrorMsg;
		/// <summary>
		/// Plain field with no change notification. UpdateSimulationResults uses it to decide
		/// whether hourly results are taken over.
		/// </summary>
		private SystemStatuses _SystemStatus;
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the scenario.
		/// </summary>
		/// <remarks>
		/// This property replaces an IXmlSerializable
		/// constructor where it is otherwise unneeded.
		/// </remarks>
		/// <value>The scenario.</value>
		[XmlIgnore]
		public Scenario Scenario
		{
			// Excluded from XML, so a deserialized instance has no Scenario until
			// UpdateMissingDeserializeParams sets it. StringModules passes it to every new
			// PvString and PvModule.
			get; set;
		}

        /// <summary>
        /// Gets or sets the warning info.
        /// </summary>
        /// <remarks>This is here so that the warnings can be displayed on the
        /// inverter definition page but not saved in the simulation file.</remarks>
        /// <value>The data set warning info.</value>
        [XmlIgnore]
        public ObservableCollection<SystemWarningInfo> BufferedSystemWarningInfo
        {
            get
            {
                return _BufferedSystemWarningInfo;                
            }
            set
            {
                // Storing a new buffer also sets SystemWarningInfo to null through its setter.
                // That raises a notification, so the displayed warnings go blank until
                // UpdateSimulationResults copies the buffer across.
                _BufferedSystemWarningInfo = value;
                SystemWarningInfo = null;
            }
        }

        /// <summary>
        /// Gets or sets the warning info.
        /// </summary>
        /// <remarks>This is here so that the warnings can be displayed on the
        /// inverter definition page but not saved in the simulation file.</remarks>
        /// <value>The data set warning info.</value>
        [XmlIgnore]
        public ObservableCollection<SystemWarningInfo> SystemWarningInfo
        {
            get
            {
                return _SystemWarningInfo;
            }
            set
            {
                _SystemWarningInfo = value;

                // Builds the expression p => p.SystemWarningInfo, with the parameter name returned
                // by vUDQyJn7W4I, and hands it to Notify. No Expression.Convert is needed because
                // the property type is a reference type and already assigns to object.
                var inverterParameter = Expression.Parameter(typeof(PvInverter), GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(244286267 ^ 244286289));
                var body = Expression.Property(inverterParameter,
                                               typeof(PvInverter).GetMethod("get_SystemWarningInfo"));
                var lambda = Expression.Lambda<Func<PvInverter, object>>(body, inverterParameter);
                Notify(lambda);
            }
        }

        /// <summary>
        /// Reset by Clear at the start of PerformElectricalChecks and read by SetInverterErrorText.
        /// The setter replaces the whole collection and notifies.
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<SystemWarningInfo> LimitCheckSystemWarningInfo
        {
            get
            {
                return _LimitCheckSystemWarningInfo;
            }
            set
            {
                _LimitCheckSystemWarningInfo = value;
                
                // Same notification pattern as SystemWarningInfo: a lambda that selects this
                // reference-typed property, passed to Notify.
                var inverterParameter = Expression.Parameter(typeof(PvInverter), GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(1572957320 ^ 1572957410));
                var body = Expression.Property(inverterParameter,
                                               typeof(PvInverter).GetMethod("get_LimitCheckSystemWarningInfo"));
                var lambda = Expression.Lambda<Func<PvInverter, object>>(body, inverterParameter);
                Notify(lambda);
            }
        }
		#endregion
    
		/// <summary>
        /// Initializes a new instance of the <see cref="PvInverter"/> class.
		/// </summary>
        /// <param name="definition">InverterDefinition.</param>
		/// <param name="s">The Choice of Scenario.</param>
        public PvInverter(InverterDefinition definition, Scenario s)
        {
            // Each array starts with twelve null slots. UpdateSimulationResults fills them by
            // month index.
            _DailyAvgForMonthPower = new MonthlyPowerData[12];
            _MonthlyTotalPower = new MonthlyPowerData[12];

            // Twelve Locale.LoadString calls, in month-index order, that give the labels
            // UpdateSimulationResults attaches to each MonthlyPowerData.
            _Months = new string[] { Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(~172749286 ^ -172737953)),
                                            Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(-1712466690 ^ -1712463748)), 
				                            Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(1124477306 << 2 ^ 202936662)),
                                            Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(630495934 >> 4 ^ 39419217)),
                                            Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(315880929 >> 5 ^ 9874073)),
                                            Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(1494474218 ^ 1494476952)),
                                            Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(1572957320 ^ 1572952358)),
                                            Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(721357456 ^ 721371002)),
                                            Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(-1801864177 ^ 1079280244 ^ -724760483)),
                                            Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(-28925228 ^ -28928842)),
                                            Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(-753699718 ^ -753712412)), 
                                            Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(-1801864177 ^ 1079280244 ^ -724760415)) 
            };
		    
            // The limit-check list starts empty so PerformElectricalChecks can Clear it at once.
            // _SystemWarningInfo and _BufferedSystemWarningInfo start null.
            _LimitCheckSystemWarningInfo = new ObservableCollection<SystemWarningInfo>();
            _PvInverterDcConnections = new List<PvInverterDcConnection>();

            // Defaults:
            _MinNumberOfModulesPerString = 1;
            // Module-per-string editing starts enabled. MaxNumberOfModulesPerString starts at 10
            // and the count itself at 1, which is inside the 1..10 range and so starts valid.
            _AllowEditNumberOfModulesPerString = true;
            _MaxNumberOfModulesPerString = 10;
            _NumberOfModulesPerString = 1;
            _NumberOfModulesPerStringValid = true;

            // Scenario is set here but not in the parameterless constructor. A deserialized
            // instance needs UpdateMissingDeserializeParams before StringModules can build strings
            // with a scenario.
            Scenario = s;
            // Get basic inverter data from here.
            m_InverterDefinition = definition;
            // A zero or negative DC input count on the supplied definition is replaced in that
            // definition with new EquipmentData<double>(1, 0) before the loop below reads the
            // count.
            if (this.m_InverterDefinition.NumberOfInputsDc <= 0)
            {
                this.m_InverterDefinition.NumberOfInputsDc = new EquipmentData<double>(1, 0);
            }

            // Adds one empty connection for each DC input. For example, a count of 3 gives
            // connections 0, 1 and 2, which StringModules later fills in order.
            for (var i = 0; i < this.m_InverterDefinition.NumberOfInputsDc; i++)
            {
                _PvInverterDcConnections.Add(new PvInverterDcConnection());
            }
		}

        /// <summary>
        /// Supplies the parameterless constructor that XmlSerializer needs. It sets the same
        /// defaults as the other constructor, but leaves Definition and Scenario null and creates
        /// no DC connections. The serializer's property setters, or the caller, must supply those.
        /// </summary>
        public PvInverter()
        {
            _DailyAvgForMonthPower = new MonthlyPowerData[12];
            _MonthlyTotalPower = new MonthlyPowerData[12];

            // The same twelve month labels as the other constructor, loaded again for this
            // instance.
            _Months = new string[] { Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(1411085538 ^ 1411072164)),
                                            Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(1572957320 ^ 1572952074)), 
				                            Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(-739033500 ^ -739046694)),
                                            Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(unchecked(-1632556739 - -1564329850) ^ -68238259)),
                                            Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(unchecked(821602507 - 1443475370) ^ -621884393)),
                                            Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(132256790 ^ 132260196)),
                                            Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(-1332877731 ^ -1332882445)),                                            
                                            Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(1301377969 ^ 1301366363)),
                                            Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(1719867547 ^ 1719873213)),
                                            Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(unchecked(-(405893069)) ^ -405887407)),
                                            Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(1296205599 << 5 ^ -1471097474)),
                                            Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(unchecked(-1662959042 + 283390336) ^ -1379580572)) };

            // Collections are created empty. A deserialized PvInverterDcConnections list replaces
            // this one through its setter.
            _LimitCheckSystemWarningInfo = new ObservableCollection<SystemWarningInfo>();
            _PvInverterDcConnections = new List<PvInverterDcConnection>();

            _MinNumberOfModulesPerString = 1;
            _AllowEditNumberOfModulesPerString = true;
            _MaxNumberOfModulesPerString = 10;
            _NumberOfModulesPerString = 1;
            _NumberOfModulesPerStringValid = true;
        }

		/// <summary>
		/// Gets or sets the definition.
		/// </summary>
		/// <value>The definition.</value>
		public InverterDefinition Definition
		{
			// Returns the stored definition object itself, with no copy.
			get
			{
				return this.m_InverterDefinition;
			}
			set
			{
				// Replacing the definition does not rebuild PvInverterDcConnections. The
				// connection count can then differ from the new NumberOfInputsDc.
				m_InverterDefinition = value;
			}
		}

		/// <summary>
		/// Gets the unique name of the instance.
		/// </summary>
		/// <value>The name.</value>
		[XmlIgnore]
		public string Name
		{
			// Builds the display name as manufacturer, a separator string and model.
			get
			{
				string man = this.m_InverterDefinition.Manufacturer;

				// The manufacturer is compared with a fixed string, ignoring case with
				// invariant-culture rules. On a match, a localized string is used in its place. A
				// null manufacturer compares as unequal and then adds nothing to the
				// concatenation.
				if(string.Compare(man, GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(~101395267 ^ -101391446), StringComparison.InvariantCultureIgnoreCase) == 0)
				{
					man = Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(-28925228 ^ -28928526));
				}
				return man + GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(unchecked(696340619 - -1971681666) ^ -1626931867) + this.m_InverterDefinition.Model;
			}
		}

		/// <summary>
		/// Gets or sets the PvInverterDcConnections that are associated 
		/// with this inverter instance.
		/// </summary>
		/// <value>Definitions associated with this inverter instance</value>
		public List<PvInverterDcConnection> PvInverterDcConnections
		{
			// Public get and set without XmlIgnore, so the connections and their strings go
			// through XML serialization with the inverter.
			get
			{
				return _PvInverterDcConnections;
			}
			// The list is replaced by reference. Other code still holding the old list no longer
			// affects this inverter.
			set
			{
				_PvInverterDcConnections = value;
			}
		}

        /// <summary>
        /// Returns the live array, not a copy. Callers see entries change when
        /// UpdateSimulationResults next writes them.
        /// </summary>
        [XmlIgnore]
        public MonthlyPowerData[] DailyAvgForMonthPower
        {
            get
            {
                return _DailyAvgForMonthPower;
            }
        }

        /// <summary>
        /// Same live twelve-entry array that UpdateSimulationResults writes the monthly totals
        /// into.
        /// </summary>
        [XmlIgnore]
        public MonthlyPowerData[] MonthlyTotalPower
        {
            get
            {
                return _MonthlyTotalPower;
            }
        }

		/// <summary>
		/// This property stores the results of a simulation run
		/// separately from the running data so that they can be
		/// copied into the inverter in a single operation at the
		/// end of the simulation process.
		/// </summary>
		[XmlIgnore]
		public MgSunYear<float> BufferedHourlyAcOutput
		{
			// The simulation writes here, and UpdateSimulationResults moves the object into
			// HourlyAcOutput only when SystemStatus is PvSystemOk.
			get;
			set;
		}

        [XmlIgnore]
        public MgSunYear<float> HourlyAcOutput
        {
            // The source UpdateSimulationResults sums. Its Months, Days and Intervals nesting
            // defines the monthly and annual totals.
            get;
            set;
        }

        [XmlIgnore]
        public SystemStatuses SystemStatus
        {
            // Get and set touch only the field and raise no notification, unlike the other result
            // properties.
            get { return _SystemStatus; }
            set { _SystemStatus = value; }
        }

        [XmlIgnore]
        public Status AcStatus
        {
            get
            {
                return _AcStatus;
            }

            set
            {
                _AcStatus = value;

                // The property is a value type, so Expression.Convert boxes it to object.
                // Expression.Lambda<Func<PvInverter, object>> would reject an unboxed value-type
                // body.
                var inverterParameter = Expression.Parameter(typeof(PvInverter), GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(~-884741774 ^ 884741863));
                var body = Expression.Convert(Expression.Property(
                                                   inverterParameter,
                                                   typeof(PvInverter).GetMethod("get_AcStatus")),
                                               typeof(object));
                var lambda = Expression.Lambda<Func<PvInverter, object>>(body, inverterParameter);
                Notify(lambda);
            }
        }

        [XmlIgnore]
        public double AnnualAcOutput
        {
            get
            {
                return _AnnualAcOutput;
            }

            set
            {
                _AnnualAcOutput = value;

                // Same boxing pattern for a double. UpdateSimulationResults assigns this once per
                // run, so one notification goes out for the annual total.
                var inverterParameter = Expression.Parameter(typeof(PvInverter), GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(unchecked(-1201293151 - 210524512) ^ -1411817685));
                var body = Expression.Convert(Expression.Property(
                                                   inverterParameter,
                                                   typeof(PvInverter).GetMethod("get_AnnualAcOutput")),
                                               typeof(object));
                var lambda = Expression.Lambda<Func<PvInverter, object>>(body, inverterParameter);
                Notify(lambda);
            }
        }

        #region Properties

        [XmlIgnore]
        public bool AllowEditNumberOfModulesPerString
        {
            get { return _AllowEditNumberOfModulesPerString; }
            set
            {
                _AllowEditNumberOfModulesPerString = value;
                // Boxed-property notification, as with the other value-type setters.
                var inverterParameter = Expression.Parameter(typeof(PvInverter), GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(1815116511 >> 3 ^ 226889521));
                var body = Expression.Convert(Expression.Property(
                                                   inverterParameter,
                                                   typeof(PvInverter).GetMethod("get_AllowEditNumberOfModulesPerString")),
                                               typeof(object));
                var lambda = Expression.Lambda<Func<PvInverter, object>>(body, inverterParameter);
                Notify(lambda);
            }
        }

        [XmlIgnore]
        public int MaxNumberOfModulesPerString
        {
            get { return _MaxNumberOfModulesPerString; }
            set
            {
                // No check here keeps the maximum at or above MinNumberOfModulesPerString or
                // NumberOfModulesPerString. The setter stores any value and notifies.
                _MaxNumberOfModulesPerString = value;
                var inverterParameter = Expression.Parameter(typeof(PvInverter), GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(unchecked(781151605 + 1409823950) ^ -2103991767));
                var body = Expression.Convert(Expression.Property(
                                                   inverterParameter,
                                                   typeof(PvInverter).GetMethod("get_MaxNumberOfModulesPerString")),
                                               typeof(object));
                var lambda = Expression.Lambda<Func<PvInverter, object>>(body, inverterParameter);
                Notify(lambda);
            }
        }

        [XmlIgnore]
        public int ErrorRangeMin
        {
            get
            {
                return _ErrorRangeMin;
            }

            set
            {
                // Stores the value and notifies, with no range check against ErrorRangeMax.
                _ErrorRangeMin = value;

                var inverterParameter = Expression.Parameter(typeof(PvInverter), GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(-142626146 ^ -142626060));
                var body = Expression.Convert(Expression.Property(
                                                   inverterParameter,
                                                   typeof(PvInverter).GetMethod("get_ErrorRangeMin")),
                                               typeof(object));
                var lambda = Expression.Lambda<Func<PvInverter, object>>(body, inverterParameter);
                Notify(lambda);
            }
        }

        [XmlIgnore]
        public int ErrorRangeMax
        {
            get
            {
                return _ErrorRangeMax;
            }

            set
            {
                // Stores the value and notifies, with no range check against ErrorRangeMin.
                _ErrorRangeMax = value;
                
                var inverterParameter = Expression.Parameter(typeof(PvInverter), GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(-2050520421 ^ -981896273 ^ 1086257502));
                var body = Expression.Convert(Expression.Property(
                                                   inverterParameter,
                                                   typeof(PvInverter).GetMethod("get_ErrorRangeMax")),
                                               typeof(object));
                var lambda = Expression.Lambda<Func<PvInverter, object>>(body, inverterParameter);
                Notify(lambda);
            }
        }

        [XmlIgnore]
        public int MinNumberOfModulesPerString
        {
            get
            {
                return _MinNumberOfModulesPerString;
            }

            set
            {
                // Stores the lower bound and notifies. The default of 1 comes from the
                // constructors.
                _MinNumberOfModulesPerString = value;
                
                var inverterParameter = Expression.Parameter(typeof(PvInverter), GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(-2027341644 ^ -1936200300 ^ 197055818));
                var body = Expression.Convert(Expression.Property(
                                                   inverterParameter,
                                                   typeof(PvInverter).GetMethod("get_MinNumberOfModulesPerString")),
                                               typeof(object));
                var lambda = Expression.Lambda<Func<PvInverter, object>>(body, inverterParameter);
                Notify(lambda);
            }
        }
        #endregion


        /// <summary>
        /// This method updates any data that the serializer was unable to
        /// get when reading the Inverter object.
        /// </summary>
        /// <param name="s">The scenario</param>
        public void UpdateMissingDeserializeParams(Scenario s)
        {
            // Restores the XmlIgnore'd Scenario after deserialization. Nothing else is rebuilt
            // here.
            this.Scenario = s;
        }

        /// <summary>
        /// Determines whether this inverter contains the given PV string.
        /// </summary>
        /// <param name="pvString">The PV string.</param>
        /// <returns>
        /// 	<c>true</c> if this instance contains the specified PV string; otherwise, <c>false</c>.
        /// </returns>
        public bool ContainsPvString(PvString pvString)
        {
            // Linear scan over every connection's strings, using the PvStrings collection's own
            // Contains. It returns on the first hit and gives false when there are no connections.
            foreach (var definition in this.PvInverterDcConnections)
            {
                if (definition.PvStrings.Contains(pvString))
                {
                    return true;
                }
            }

            return false;
        }

		/// <summary>
		/// Gets all PV strings.
		/// </summary>
		/// <returns>The visualized list of PV strings.</returns>
		public List<PvString> GetAllPvStrings()
		{
			// Flattens all strings, connected or not, in connection order and then string order.
			// The list is new, so changing it leaves the connections untouched.
			List<PvString> result = new List<PvString>();

			foreach(var dsiInstance in this.PvInverterDcConnections)
			{
				foreach(var pvs in dsiInstance.PvStrings)
				{
					result.Add(pvs);
				}
			}
			return result;

		}

        /// <summary>
        /// Same traversal as GetAllPvStrings, but keeps only strings whose IsConnected is true.
        /// StringModules marks short strings this way through IsConnectedNoUpdate.
        /// </summary>
        public List<PvString> GetPvStrings()
        {
            var result = new List<PvString>();

            foreach (var dsiInstance in this.PvInverterDcConnections)
            {
                foreach (var pvs in dsiInstance.PvStrings)
                {
                    if (pvs.IsConnected == true)
                    {
                        result.Add(pvs);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Narrows GetPvStrings further to strings that also report ContainsPvModules as true.
        /// </summary>
        public List<PvString> GetNonEmptyPvStrings()
        {
            var result = new List<PvString>();

            foreach (var dsiInstance in this.PvInverterDcConnections)
            {
                foreach (var pvs in dsiInstance.PvStrings)
                {
                    if (pvs.IsConnected == true && pvs.ContainsPvModules == true)
                    {
                        result.Add(pvs);
                    }
                }
            }
            return result;
        }

		/// <summary>
		/// Collects every module on every string, connected or not, into a new list. StringModules
		/// uses this list as its working set and empties it as modules are placed.
		/// </summary>
		public List<PvModule> GetPvModules()
		{
            var result = new List<PvModule>();
            foreach (var dsiInstance in this.PvInverterDcConnections)
            {
                foreach (PvString pvs in dsiInstance.PvStrings)
                {
                    foreach (PvModule module in pvs.PvModules)
                    {
                        result.Add(module);
                    }                    
                }
            }
            return result;
		}

        /// <summary>
        /// Updates the simulation results.
        /// </summary>
        /// <remarks>In this scenario, the simulation results are copied from the
        /// BufferedSystemWarningInfo and BufferedHourlyAcOutput into the
        /// associated variables.</remarks>
        public void UpdateSimulationResults()
        {
            // Warnings are copied even when the run failed. Only the output figures depend on
            // SystemStatus.
            SystemWarningInfo = BufferedSystemWarningInfo;
            // On any status other than PvSystemOk, HourlyAcOutput, the monthly arrays and
            // AnnualAcOutput keep their values from the last successful run.
            if (SystemStatus == SystemStatuses.PvSystemOk)
            {
                HourlyAcOutput = BufferedHourlyAcOutput;
                var annualEnergyOutput = 0.0;
                // The two result arrays have twelve slots, so HourlyAcOutput.Months must have no
                // more than twelve entries.
                for (var i = 0; i < HourlyAcOutput.Months.Length; ++i)
                {
                    var energyForMonth = 0.0;
                    var month = HourlyAcOutput.Months[i];

                    foreach (var day in month.Days)
                    {
                        var energyForDay = 0.0;

                        foreach (var interval in day.Intervals)
                        {
                            // Each interval value is widened to double and summed as stored, so
                            // the totals carry whatever unit the hourly output uses.
                            energyForDay += Convert.ToDouble(interval);
                        }

                        energyForMonth += energyForDay;
                    }

                    MonthlyTotalPower[i] = new MonthlyPowerData(energyForMonth, _Months[i]);
                    // The daily average is the month total over ActualDaysInMonth. For example,
                    // 310 over 31 days gives 10. Zero days would give infinity or NaN from double
                    // division rather than an exception.
                    DailyAvgForMonthPower[i] = new MonthlyPowerData((energyForMonth / month.ActualDaysInMonth), _Months[i]);
                    annualEnergyOutput += energyForMonth;
                }

                // Assigned once after the loop, so listeners see one change carrying the finished
                // annual sum.
                AnnualAcOutput = annualEnergyOutput;
            }

        }

        #region Error Message Properties

        [XmlIgnore]
        public string IdcErrorMsg
        {
            get
            {
                return _IdcErrorMsg;
            }

            set
            {
                // Stores the message and notifies. SetInverterErrorText first resets this to empty
                // and then sets it from a MaxCurrentExceeded or NoMaxCurrentSpecified warning.
                _IdcErrorMsg = value;

                var inverterParameter = Expression.Parameter(typeof(PvInverter), GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(1394295472 ^ 1394295514));
                var body = Expression.Property(inverterParameter,
                                               typeof(PvInverter).GetMethod("get_IdcErrorMsg"));
                var lambda = Expression.Lambda<Func<PvInverter, object>>(body, inverterParameter);
                Notify(lambda);
            }
        }

        [XmlIgnore]
        public string PacErrorMsg
        {
            get
            {
                return _PacErrorMsg;
            }

            set
            {
                // Set by SetInverterErrorText from MaxPowerAcExceeded or NoMaxPowerAcSpecified
                // warnings, and cleared to empty at the start of each pass.
                _PacErrorMsg = value;

                var inverterParameter = Expression.Parameter(typeof(PvInverter), GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(unchecked(-(-245635165)) ^ 245635127));
                var body = Expression.Property(inverterParameter,
                                               typeof(PvInverter).GetMethod("get_PacErrorMsg"));
                var lambda = Expression.Lambda<Func<PvInverter, object>>(body, inverterParameter);
                Notify(lambda);
            }
        }

        [XmlIgnore]
        public string PdcErrorMsg
        {
            get
            {
                return _PdcErrorMsg;
            }

            set
            {
                // Set from MaxPowerExceeded or NoMaxPowerSpecified warnings and cleared at the
                // start of each SetInverterErrorText pass.
                _PdcErrorMsg = value;

                var inverterParameter = Expression.Parameter(typeof(PvInverter), GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(1154453198 ^ 1154453156));
                var body = Expression.Property(inverterParameter,
                                               typeof(PvInverter).GetMethod("get_PdcErrorMsg"));
                var lambda = Expression.Lambda<Func<PvInverter, object>>(body, inverterParameter);
                Notify(lambda);
            }
        }

        [XmlIgnore]
        public string VMaxErrorMsg
        {
            get
            {
                return _VMaxErrorMsg;
            }

            set
            {
                // Set from MaxVExceeded or NoMaxVSpecified warnings and cleared at the start of
                // each SetInverterErrorText pass.
                _VMaxErrorMsg = value;
                
                var inverterParameter = Expression.Parameter(typeof(PvInverter), GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(unchecked(-1781648060 + -461190537) ^ 2052128721));
                var body = Expression.Property(inverterParameter,
                                               typeof(PvInverter).GetMethod("get_VMaxErrorMsg"));
                var lambda = Expression.Lambda<Func<PvInverter, object>>(body, inverterParameter);
                Notify(lambda);
            }
        }

        [XmlIgnore]
        public string VMinErrorMsg
        {
            get
            {
                return _VMinErrorMsg;
            }

            set
            {
                // Set from MinVNotMet or NoMinVSpecified warnings and cleared at the start of each
                // SetInverterErrorText pass.
                _VMinErrorMsg = value;
                
                var inverterParameter = Expression.Parameter(typeof(PvInverter), GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(1494474218 ^ 1494474112));
                var body = Expression.Property(inverterParameter,
                                               typeof(PvInverter).GetMethod("get_VMinErrorMsg"));
                var lambda = Expression.Lambda<Func<PvInverter, object>>(body, inverterParameter);
                Notify(lambda);
            }
        }

        [XmlIgnore]
        public string VocMaxErrorMsg
        {
            get
            {
                return _VocMaxErrorMsg;
            }

            set
            {
                // Set from MaxVocExceeded or NoMaxVocSpecified warnings and cleared at the start
                // of each SetInverterErrorText pass.
                _VocMaxErrorMsg = value;

                var inverterParameter = Expression.Parameter(typeof(PvInverter), GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(unchecked(-(1609621469)) ^ -1609621431));
                var body = Expression.Property(inverterParameter,
                                               typeof(PvInverter).GetMethod("get_VocMaxErrorMsg"));
                var lambda = Expression.Lambda<Func<PvInverter, object>>(body, inverterParameter);
                Notify(lambda);
            }
        }

        #endregion

        #region Limit Check Properties

        [XmlIgnore]
        public double Pac
        {
            get
            {
                return _Pac;
            }

            set
            {
                // Stores the value and raises a boxed-property notification. This setter does no
                // limit comparison itself.
                _Pac = value;
                
                var inverterParameter = Expression.Parameter(typeof(PvInverter), GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(unchecked(1992554795 + 125909040) ^ 2118463793));
                var body = Expression.Convert(Expression.Property(
                                                   inverterParameter, 
                                                   typeof(PvInverter).GetMethod("get_Pac")),
                                               typeof(object));
                var lambda = Expression.Lambda<Func<PvInverter, object>>(body, inverterParameter);
                Notify(lambda);
            }
        }

        [XmlIgnore]
        public double Pdc
        {
            get
            {
                return this._Pdc;
            }

            set
            {
                // Stores the value and notifies in the same boxed pattern as Pac.
                _Pdc = value;
                var inverterParameter = Expression.Parameter(typeof(PvInverter), GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(-1778640472 ^ -1778640446));
                var body = Expression.Convert(Expression.Property(
                                                   inverterParameter,
                                                   typeof(PvInverter).GetMethod("get_Pdc")),
                                               typeof(object));
                var lambda = Expression.Lambda<Func<PvInverter, object>>(body, inverterParameter);
                Notify(lambda);
            }
        }

        [XmlIgnore]
        public double Idc
        {
            get
            {
                return _Idc;
            }

            set
            {
                // Stores the value and notifies in the same boxed pattern.
                _Idc = value;
                
                var inverterParameter = Expression.Parameter(typeof(PvInverter), GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(993896931 << 6 ^ -815105878));
                var body = Expression.Convert(Expression.Property(
                                                   inverterParameter, 
                                                   typeof(PvInverter).GetMethod("get_Idc")),
                                               typeof(object));
                var lambda = Expression.Lambda<Func<PvInverter, object>>(body, inverterParameter);
                Notify(lambda);
            }
        }

        [XmlIgnore]
        public double VMax
        {
            get
            {
                return _VMax;
            }

            set
            {
                // Stores the value and notifies. The matching message is VMaxErrorMsg.
                _VMax = value;
                
                var inverterParameter = Expression.Parameter(typeof(PvInverter), GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(~2047283323 ^ -2047283218));
                var body = Expression.Convert(Expression.Property(
                                                   inverterParameter, 
                                                   typeof(PvInverter).GetMethod("get_VMax")),
                                               typeof(object));
                var lambda = Expression.Lambda<Func<PvInverter, object>>(body, inverterParameter);
                Notify(lambda);
            }
        }

        [XmlIgnore]
        public double VocMax
        {
            get
            {
                return _VmaxVoc;
            }

            set
            {
                // Writes the _VmaxVoc field, and the lambda below selects VocMax, the name
                // listeners see.
                _VmaxVoc = value;

                var inverterParameter = Expression.Parameter(typeof(PvInverter), GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(unchecked(54104457 - -244263023) ^ 298367378));
                var body = Expression.Convert(Expression.Property(
                                                   inverterParameter, 
                                                   typeof(PvInverter).GetMethod("get_VocMax")),
                                               typeof(object));
                var lambda = Expression.Lambda<Func<PvInverter, object>>(body, inverterParameter);
                Notify(lambda);
            }
        }

        [XmlIgnore]
        public double VMin
        {
            get
            {
                return _VMin;
            }
            set
            {
                // Stores the value and notifies. The matching message is VMinErrorMsg.
                _VMin = value;

                var inverterParameter = Expression.Parameter(typeof(PvInverter), GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(-876572373 ^ -876572351));
                var body = Expression.Convert(Expression.Property(
                                                   inverterParameter, 
                                                   typeof(PvInverter).GetMethod("get_VMin")),
                                               typeof(object));
                var lambda = Expression.Lambda<Func<PvInverter, object>>(body, inverterParameter);
                Notify(lambda);
            }
        }

        #endregion

        #region Formatting Properties

        /// <summary>
        /// Gets or sets the number of modules per string.
        /// </summary>
        /// <value>The number of modules per string.</value>
        [XmlIgnore]
        public int NumberOfModulesPerString
        {
            get
            {
                return _NumberOfModulesPerString;
            }

            set
            {
				// The change is recorded with the old field value before the field is overwritten.
				// Reordering these two lines would record the new value as the old one. The setter
				// delegate given to the transaction is SetNumberOfModulesPerString, which assigns
				// back through this property.
				Transaction.AddPropertyChange<int>(new ReversibleInstancePropertySetter<int>(SetNumberOfModulesPerString), _NumberOfModulesPerString, value);
            	_NumberOfModulesPerString = value;
                
                var inverterParameter = Expression.Parameter(typeof(PvInverter), GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(-277090696 ^ -277090798));
                var body = Expression.Convert(Expression.Property(
                                                   inverterParameter, 
                                                   typeof(PvInverter).GetMethod("get_NumberOfModulesPerString")),
                                               typeof(object));
                var lambda = Expression.Lambda<Func<PvInverter, object>>(body, inverterParameter);
                Notify(lambda);
            }
        }

        /// <summary>
        /// Gets or sets the PV string orientation.
        /// </summary>
        /// <value>The PV string orientation.</value>
        [XmlIgnore]
        public PvString.PvStringOrientation PvStringOrientation
        {
            get
            {
                return _PvStringOrientation;
            }

            set
            {
				// Records the old and new orientation with SetPvStringOrientation as the delegate,
				// before the field changes, just like NumberOfModulesPerString.
				Transaction.AddPropertyChange<PvString.PvStringOrientation>(new ReversibleInstancePropertySetter<PvString.PvStringOrientation>(SetPvStringOrientation), _PvStringOrientation, value);
        		_PvStringOrientation = value;
                
                var inverterParameter = Expression.Parameter(typeof(PvInverter), GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(2137477634 ^ 2137477736));
                var body = Expression.Convert(Expression.Property(
                                                   inverterParameter, 
                                                   typeof(PvInverter).GetMethod("get_PvStringOrientation")),
                                               typeof(object));
                var lambda = Expression.Lambda<Func<PvInverter, object>>(body, inverterParameter);
                Notify(lambda);
            }
        }

        [XmlIgnore]
        public bool NumberOfModulesPerStringValid
        {
            get
            {
                return _NumberOfModulesPerStringValid;
            }

            set
            {
                // Stores the validity flag and notifies. Nothing in this class recomputes it from
                // the count or its min and max.
                _NumberOfModulesPerStringValid = value;
                
                var inverterParameter = Expression.Parameter(typeof(PvInverter), GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(-618831057 >> 3 ^ -77353969));
                var body = Expression.Convert(Expression.Property(
                                                   inverterParameter, 
                                                   typeof(PvInverter).GetMethod("get_NumberOfModulesPerStringValid")),
                                               typeof(object));
                var lambda = Expression.Lambda<Func<PvInverter, object>>(body, inverterParameter);
                Notify(lambda);
            }
        }

        #endregion

        /// <summary>
        /// This method assignes all modules to strings that satisfy the given constraints.
        /// </summary>
        /// <param name="numModulesPerString">Sets all the module counts per string.</param>
        public void StringModules(int numModulesPerString, PvString.PvStringOrientation stringOrientation)
        {
            // A count of zero is a no-op, which also avoids dividing by zero when the number of
            // strings is computed below.
            if (numModulesPerString == 0)
            {
                return;
            }
            // Get all modules in this.
            List<PvModule> allMods = GetPvModules();

            // Get the number of strings these mods should be used to create
            int numStrings = (int)Math.Ceiling(((double)allMods.Count / (double)numModulesPerString));

            // For each connection, the strings are first copied into a temporary collection, then
            // removed from the connection. Removing while looping over con.PvStrings directly
            // would change the collection being enumerated. The old modules are still referenced
            // through allMods, which was gathered beforehand.
            ObservableCollection<PvString> allPvStrings;

            foreach (var con in PvInverterDcConnections)
            {
                allPvStrings = new ObservableCollection<PvString>();
                foreach (PvString pvs in con.PvStrings)
                {
                    allPvStrings.Add(pvs);
                }
                foreach (PvString pvs in allPvStrings)
                {
                    con.PvStrings.Remove_Reversible(pvs);
                }
            }

            int strInd;
            // Example: 10 modules at 4 per string gives Ceiling(10 / 4.0) = 3 new strings, which
            // will hold 4, 4 and 2 modules.
            PvString[] allStrings = new PvString[numStrings];
            PvString tempStr;
            for (strInd = 0; strInd < numStrings; strInd++)
            {
                tempStr = new PvString(Scenario);
                
                // add to array
                allStrings[strInd] = tempStr;
                
            }

            /** ADD MODULES TO STRINGS **/
            int stringIndex = 0;
            int moduleCountOnString = 0;
            PvModule refModule = null;

            // Each call to GetWestToEastPosModule removes the module it returns from allMods,
            // which is what ends this loop.
            while (allMods.Count > 0)
            {
                // After numModulesPerString modules, placement moves to the next string. Because
                // numStrings was rounded up, stringIndex stays within allStrings.
                if (moduleCountOnString >= numModulesPerString)
                {
                    stringIndex++;
                    moduleCountOnString = 0;
                }

                // The previously placed module is the reference, so each pick is the remaining
                // top-row module nearest the last one placed. The first pick, with no reference,
                // is the row's smallest-coordinate module.
                PvModule mod = GetWestToEastPosModule(refModule, stringOrientation, allMods);
                refModule = mod;

                // A new module is built in the target string from the old module's definition,
                // position, orientation and layout plane.
                PvModule pvm = new PvModule(Scenario,
                                            allStrings[stringIndex], mod.ModuleDefinition,
                                            mod.CenterPosition, mod.Orientation,
                                            mod.PvLayoutPlane);
                // The copy is added to the PvModules of the string it reports through PvString,
                // which fills the strings in index order.
                pvm.PvString.PvModules.Add(pvm);
               
                moduleCountOnString++;
            }

            // Connect all DSIs to all Strings
            int numDcCon = PvInverterDcConnections.Count;
            // Strings are spread in blocks of Ceiling(numStrings / connections). For example, 3
            // strings over 2 connections gives 2 per connection: strings 0 and 1 go to connection
            // 0 and string 2 to connection 1.
            int numStrDsiCon = (int)Math.Ceiling((double)numStrings / (double)numDcCon);
            stringIndex = 0;
            int dcInd = 0;
            for (strInd = 0; strInd < numStrings; strInd++)
            {
                // A string whose module count falls short, such as the 2-module last string in the
                // 10-by-4 example, is marked not connected through IsConnectedNoUpdate. It is
                // still attached to a connection below.
                if (allStrings[strInd].PvModules.Count != numModulesPerString)
                {
                    allStrings[strInd].IsConnectedNoUpdate = false;
                }
                // Moves to the next connection once the current one has its block of numStrDsiCon
                // strings.
                if (stringIndex >= numStrDsiCon)
                {
                    dcInd++;
                    stringIndex = 0;
                }

                // Attached with Add_Reversible from Reversible.Extensions, matching the
                // Remove_Reversible calls that detached the old strings.
                PvInverterDcConnections[dcInd].PvStrings.Add_Reversible(allStrings[strInd]);
                
                stringIndex++;
            }
     
        }

        /// <summary>
        /// Plain Euclidean distance between two points. For example, (0,0) to (3,4) gives 5.
        /// </summary>
        private static double GetDistanceOf(Point p0, Point p1)
        {
            var xDist = p1.X - p0.X;
            var yDist = p1.Y - p0.Y;

            return Math.Sqrt((xDist * xDist) + (yDist * yDist));
        }

        /// <summary>
        /// Linear nearest-neighbour search by centre position. The strict comparison keeps the
        /// first module among equally distant ones, and an empty collection gives null.
        /// </summary>
        private static PvModule GetNearestMatchingPosition(PvModule reference, ICollection<PvModule> modules)
        {
            var smallest = double.MaxValue;
            PvModule nearest = null;
            foreach (var mod in modules)
            {
                var dist = GetDistanceOf(reference.CenterPosition, mod.CenterPosition);
                if (smallest > dist)
                {
                    smallest = dist;
                    nearest = mod;
                }
            }

            return nearest;
        }

        /// <summary>
        /// Measures each candidate from a shifted copy of its centre. Point is a struct, so refPos
        /// is a copy and the module's CenterPosition stays unchanged.
        /// </summary>
        private static PvModule GetNearestMatchingPosition(PvModule reference, ICollection<PvModule> modules, PvString.PvStringOrientation orientation)
        {
            var smallest = double.MaxValue;
            PvModule nearest = null;
            foreach (var mod in modules)
            {
                var refPos = mod.CenterPosition;

                switch (orientation)
                {
                    // The candidate's Y is pushed half its offset further from the reference, in
                    // either direction. With the reference at Y=0 and a candidate at Y=2, refPos.Y
                    // becomes 3, so modules in other rows count as farther than they are.
                    case PvString.PvStringOrientation.Horizontal:
                        var diffY = mod.CenterPosition.Y - reference.CenterPosition.Y;
                        if (diffY < 0.0)
                        {
                            refPos.Y -= Math.Abs(diffY / 2);
                        }
                        else
                        {
                            refPos.Y += Math.Abs(diffY / 2);
                        }
                        break;
                    // West of the reference (diffX < 0), the X offset is halved toward the
                    // reference. For example, reference X=4 and candidate X=2 gives refPos.X=3, a
                    // distance of 1. East of it, the offset is tripled. For example, reference X=0
                    // and candidate X=2 gives refPos.X=6.
                    case PvString.PvStringOrientation.Vertical:
                        var diffX = mod.CenterPosition.X - reference.CenterPosition.X;
                        if (diffX < 0.0)
                        {
                            diffX = Math.Abs(diffX / 2);
                        }
                        else
                        {
                            diffX *= 2;
                        }
                        refPos.X += diffX;
                        break;
                    // Any orientation other than Horizontal or Vertical throws, with a message
                    // from vUDQyJn7W4I.
                    default:
                        throw new ArgumentOutOfRangeException(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(-1063575612 ^ -1063573378));
                }

                var dist = GetDistanceOf(reference.CenterPosition, refPos);
                if (smallest > dist)
                {
                    smallest = dist;
                    nearest = mod;
                }
            }

            return nearest;
        }

        /// <summary>
        /// Picks the next module for StringModules and removes it from the passed collection, so
        /// the caller's list shrinks by one per call. StringModules only calls it while that list
        /// is non-empty.
        /// </summary>
        private static PvModule GetWestToEastPosModule(PvModule reference, PvString.PvStringOrientation orientation, ICollection<PvModule> modules)
        {
            switch (orientation)
            {
                case PvString.PvStringOrientation.Horizontal:
                    {
                        // The smallest centre Y among the remaining modules marks the current top
                        // row for horizontal strings.
                        var lowestY = double.MaxValue;

                        foreach (var mod in modules)
                        {
                            if (mod.CenterPosition.Y < lowestY)
                            {
                                lowestY = mod.CenterPosition.Y;
                            }
                        }

                        var topLevel = new List<PvModule>();
                        foreach (var mod in modules)
                        {
                            // A module's vertical extent is its length when in portrait and its
                            // width otherwise. 90% of it is the tolerance band for counting a
                            // module as in the top row.
                            double modHeight = mod.Orientation == PvModule.PvModuleOrientation.Portrait
                                                ? mod.ModuleDefinition.ModuleLength
                                                : mod.ModuleDefinition.ModuleWidth;
                            const double PERCENT = 0.90d;
                            modHeight *= PERCENT;
                            // Example: modules 1.7 tall with the top centre at Y=0 give a band
                            // below 1.53. A row at Y=1.7 is excluded, while slightly misaligned
                            // modules in the top row are still included.
                            if (mod.CenterPosition.Y < lowestY + modHeight)
                            {
                                topLevel.Add(mod);
                            }
                        }

                        // A lone top-row module is taken directly, with no comparison against the
                        // reference.
                        if (topLevel.Count == 1)
                        {
                            modules.Remove(topLevel[0]);
                            return topLevel[0];
                        }

                        PvModule nextLevel = null;
                        // With no reference (the first pick), the top-row module with the smallest
                        // X is taken.
                        if (reference == null)
                        {
                            var farthestWest = double.MaxValue;
                            foreach (var mod in topLevel)
                            {
                                if (mod.CenterPosition.X < farthestWest)
                                {
                                    nextLevel = mod;
                                    farthestWest = mod.CenterPosition.X;
                                }
                            }
                        }
                        else
                        {
                            // Later picks take the top-row module nearest the last one placed,
                            // measured by plain distance. When a row runs out, the next row
                            // becomes the top row, and the pick starts at whichever of its modules
                            // is nearest the last one taken.
                            nextLevel = GetNearestMatchingPosition(reference, topLevel);
                        }

                        modules.Remove(nextLevel);
                        return nextLevel;
                    }
                case PvString.PvStringOrientation.Vertical:
                    {
                        // Vertical strings mirror the horizontal case with the axes swapped: the
                        // smallest X marks the current column.
                        var lowestX = double.MaxValue;

                        foreach (var mod in modules)
                        {
                            if (mod.CenterPosition.X < lowestX)
                            {
                                lowestX = mod.CenterPosition.X;
                            }
                        }

                        var topLevel = new List<PvModule>();
                        foreach (var mod in modules)
                        {
                            // In this branch, the extent along X is the width when in portrait and
                            // the length otherwise, the reverse of the horizontal branch. It is
                            // scaled to 90% in the same way.
                            double modHeight = mod.Orientation == PvModule.PvModuleOrientation.Portrait
                                                ? mod.ModuleDefinition.ModuleWidth
                                                : mod.ModuleDefinition.ModuleLength;

                            const double PERCENT = 0.90d;
                            modHeight *= PERCENT;

                            if (mod.CenterPosition.X < lowestX + modHeight)
                            {
                                topLevel.Add(mod);
                            }
                        }

                        if (topLevel.Count == 1)
                        {
                            modules.Remove(topLevel[0]);
                            return topLevel[0];
                        }

                        PvModule nextLevel = null;
                        if (reference == null)
                        {
                            // With no reference, the column module with the smallest Y is taken
                            // first.
                            var farthestNorth = double.MaxValue;
                            foreach (var mod in topLevel)
                            {
                                if (mod.CenterPosition.Y < farthestNorth)
                                {
                                    nextLevel = mod;
                                    farthestNorth = mod.CenterPosition.Y;
                                }
                            }
                        }
                        else
                        {
                            // Later picks take the nearest column module to the last one placed,
                            // using the same orientation-free distance as the horizontal branch.
                            nextLevel = GetNearestMatchingPosition(reference, topLevel);
                        }

                        modules.Remove(nextLevel);
                        return nextLevel;
                    }
                default:
                    // Any other orientation value throws ArgumentOutOfRangeException, with a
                    // message from vUDQyJn7W4I.
                    throw new ArgumentOutOfRangeException(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(1124477306 << 2 ^ 202936892));
            }
        }
        
        /// <summary>
        /// This method performs upper/lower limit checks on module and inverter
        /// values and determines if the module/inverter configuration is safe
        /// for the selected manufacturer limits.
        /// The error property from the manufacturer's limits is set at this method.
        /// </summary>
        public void PerformElectricalChecks()
        {
            // Clearing first keeps warnings from a previous run out of this run. The order of the
            // calls matters: SetInverterErrorText builds the messages from whatever the list holds
            // after the two lookups. Anything CheckStringModules adds afterwards shows in the list
            // but not in the message properties.
            LimitCheckSystemWarningInfo.Clear();
            
            LookForMissingCriticalDataDsi();
            LookForMissingCriticalDataModules();
            SetInverterErrorText();
            CheckStringModules();
        }

        private void SetInverterErrorText()
        {
            // All six messages are reset to empty, each raising a notification, so a limit that no
            // longer fails loses its old text.
            VMinErrorMsg = VMaxErrorMsg = VocMaxErrorMsg = PdcErrorMsg = PacErrorMsg = IdcErrorMsg = string.Empty;
            // When several warnings of one kind exist, each overwrites the message, and the last
            // one in the list wins.
            foreach (var info in LimitCheckSystemWarningInfo)
            {
                switch(info.Error)
                {
                    case SystemWarning.MinVNotMet:
                        // Format arguments are a line break, the measured value, the temperature
                        // converted from system units to the user's unit, the limit, and that
                        // unit's abbreviation.
                        VMinErrorMsg = Locale.FormatString
                            (GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(~101395267 ^ -101391546),
                                Environment.NewLine,
                                info.Value,
                                Units.Instance.ConvertFromSystem(UnitType.Temperature, info.Temp),
                                info.Limit,
								Units.Instance.TemperatureUserUnit.Abbreviation);
                        break;
                    case SystemWarning.MaxVExceeded:
                        VMaxErrorMsg = Locale.FormatString
                            (GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(unchecked(-(-245635165)) ^ 245637123),
                                Environment.NewLine,
                                info.Value,
                                Units.Instance.ConvertFromSystem(UnitType.Temperature, info.Temp),
                                info.Limit,
								Units.Instance.TemperatureUserUnit.Abbreviation);
                        break;
                    case SystemWarning.MaxVocExceeded:
                        VocMaxErrorMsg = Locale.FormatString
                            (GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(1296205599 << 5 ^ -1471095874),
                                Environment.NewLine,
                                info.Value,
                                Units.Instance.ConvertFromSystem(UnitType.Temperature, info.Temp),
                                info.Limit,
								Units.Instance.TemperatureUserUnit.Abbreviation);
                        break;
                    case SystemWarning.MaxPowerExceeded:
                        PdcErrorMsg = Locale.FormatString
                            (GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(-876572373 ^ -876566035),
                                Environment.NewLine,
                                info.Value,
                                Units.Instance.ConvertFromSystem(UnitType.Temperature, info.Temp),
                                info.Limit,
								Units.Instance.TemperatureUserUnit.Abbreviation);
                        break;
                    case SystemWarning.MaxPowerAcExceeded:
                        PacErrorMsg = Locale.FormatString
                            (GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(-876572373 ^ -876566499),
                                Environment.NewLine,
                                info.Value,
                                Units.Instance.ConvertFromSystem(UnitType.Temperature, info.Temp),
                                info.Limit,
								Units.Instance.TemperatureUserUnit.Abbreviation);
                        break;
                    case SystemWarning.MaxCurrentExceeded:
                        // The current message is formatted with only the value and the limit,
                        // without temperature or a line break.
                        IdcErrorMsg = Locale.FormatString
                            (GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(1158975073 >> 4 ^ 72446284),
                                info.Value,
                                info.Limit);
                        break;
                    case SystemWarning.NoMinVSpecified:
                        // The "no ... specified" warnings use a fixed localized string with no
                        // values.
                        VMinErrorMsg = Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(-1111510258 << 2 ^ -151063002));
                        break;
                    case SystemWarning.NoMaxVSpecified:
                        VMaxErrorMsg = Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(1572957320 ^ 1572951556));
                        break;
                    case SystemWarning.NoMaxVocSpecified:
                        VocMaxErrorMsg = Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(-142626146 ^ -142636956));
                        break;
                    case SystemWarning.NoMaxPowerSpecified:
                        PdcErrorMsg = Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(-1063575612 ^ -1063574360));
                        break;
                    case SystemWarning.NoMaxPowerAcSpecified:
                        PacErrorMsg = Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(1124477306 << 2 ^ 202940036));
                        break;
                    case SystemWarning.NoMaxCurrentSpecified:
                        IdcErrorMsg = Locale.LoadString(GNOyBXQPeDkuRmUObfar.YufYiqQPpEk9yZ5ncAv4.vUDQyJn7W4I(-28925228 ^ -28927690));
                        break;
                    // StringsMismatched leaves every message property unchanged.
                    case SystemWarning.StringsMismatched:
                        break;
                    default:
                        // Any other SystemWarning value throws, so every new warning kind must get
                        // a case here before PerformElectricalChecks can handle it.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Delegate target given to Transaction for NumberOfModulesPerString. It assigns through
        /// the property, so an applied value also notifies and records a property change.
        /// </summary>
        private void SetNumberOfModulesPerString(int value)
        {
            this.NumberOfModulesPerString = value;
        }

        /// <summary>
        /// Delegate target given to Transaction for PvStringOrientation. It assigns through the
        /// property in the same way as SetNumberOfModulesPerString.
        /// </summary>
        private void SetPvStringOrientation(PvString.PvStringOrientation value)
        {
            this.PvStringOrientation = value;
        }
    }
}
