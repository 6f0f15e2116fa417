using BelroVel;
using System;
using ManagedCore;
using System.Windows.Threading;
using ManagedLocale;
namespace ManagedGui
{
    //This class is responsible for interacting with the ScenarioSimulator class and retreive data after
    //simualtion is done.
    //However, ScenarioSimulator is UI independent and cannot handle WPF/WinForm data bindings, which may work cross-thread.
    //Therefore this class should be used by this ScenarioController only. Then expose public properties/fields to WPF windows.
    public partial class ScenarioSimulatorController : ManagedCore.PropertyChangeNotifier<ScenarioSimulatorController>
    {
        #region public Member fields/properties
        //These fields/properties are either thread safe or exposed to form level, or they are ments to be
        //used by ScenarioController internally.
        public System.Double AnnualAcOutput
        {
            get
            {
                return annualAcOutput; 
            }
        }
        /// <summary>
        /// A units change re-raises this same property's notification, so graphs bound here redraw
        /// for both new results and new units.
        /// </summary>
        public ManagedCore.ScenarioSimulator.ResultsStateChangeEventArgs ResultsStateChangeEventArgs 
        {
            get
            {
                return simulationResultUpdate;
            }
            set
            {
                // The setter itself raises the change notification, so assigning a new update here
                // is what refreshes bound views; writing the field directly would not.
                this.simulationResultUpdate = value;

                // Notify anyone interested about the live simulator altering lifetime outputs
                this.Notify(x => x.ResultsStateChangeEventArgs);
            }
        }
        public ManagedCore.MonthlyPowerData[] MonthlyTotalPower
        {
            get { return monthlyTotalPower; }
        }
        public ManagedCore.MonthlyPowerData[] DailyAvgForMonthPower
        {
            get { return dailyAvgForMonthPower; }
        }
        public BelroVel.MgSunYear<float> HourlyAcOutput
        {
            get 
            {
                return hourlyAcOutput;
            }
        }
        public String[] Months
        {
           get { return months; }
        }
        #endregion public Member fields/properties
        /// <summary>
        /// Both arrays always hold twelve entries, one per month in calendar order matching the
        /// Months array; entries start as default values until filled.
        /// </summary>
        readonly ManagedCore.MonthlyPowerData[] dailyAvgForMonthPower = new ManagedCore.MonthlyPowerData[12];
        readonly ManagedCore.MonthlyPowerData[] monthlyTotalPower = new ManagedCore.MonthlyPowerData[12];
        /// <summary>
        /// Month names are loaded once when the object is built, so a later change of UI language
        /// does not reach this array.
        /// </summary>
        readonly String[] months={Locale.LoadString("IDSTR_JANUARY"),Locale.LoadString("IDSTR_FEBRUARY"),
                            Locale.LoadString("IDSTR_MARCH"),Locale.LoadString("IDSTR_APRIL"),
                            Locale.LoadString("IDSTR_MAY"),Locale.LoadString("IDSTR_JUNE"),
                            Locale.LoadString("IDSTR_JULY"),Locale.LoadString("IDSTR_AUGUST"),
                            Locale.LoadString("IDSTR_SEPTEMBER"),Locale.LoadString("IDSTR_OCTOBER"),
                            Locale.LoadString("IDSTR_NOVEMBER"),Locale.LoadString("IDSTR_DECEMBER")}; 
        readonly ScenarioController controller;
        /// <summary>
        /// Starts at zero and has no setter, so AnnualAcOutput reads zero until this field is
        /// assigned inside the class.
        /// </summary>
        System.Double annualAcOutput=0.0;

        public ScenarioSimulatorController(ScenarioController s)
        {
            controller = s;
            // The simulator hands cross-thread work back through this object, so it must be
            // registered before any results event can arrive.
            controller.Scenario.Simulator.ControllerThreadDispatcher = this;

            // Register event handler for ResultsStateChangeEvent; used to update live results
            controller.Scenario.Simulator.ResultsStateChangeEvent += onResultsStateChange;
        }

        /// <summary>
        /// The simulator's results event: handed to this controller's thread, it stores the new
        /// results and, when the AC output is complete, totals it per month (and the daily average
        /// per month) and per year, in kWh.
        /// </summary>
        private void onResultsStateChange(ManagedCore.ScenarioSimulator.ResultsStateChangeEventArgs e)
        {
            if (!CheckAccess())
            {
                Dispatcher.BeginInvoke((Action)(() => onResultsStateChange(e)));
                return;
            }
            if (e.AcStatus == ManagedCore.ScenarioSimulator.Status.Complete && e.HourlyAcOutput != null)
            {
                hourlyAcOutput = e.HourlyAcOutput;
                double hoursPerInterval = hourlyAcOutput.TimeInterval / 60.0;
                double year = 0.0;
                for (int m = 0; m < 12; m++)
                {
                    SunYear.ISunMonth<float> month = hourlyAcOutput.Months[m];
                    BelroVel.MgSunMonth<float> sunMonth = month as BelroVel.MgSunMonth<float>;
                    double total = 0.0;
                    for (int d = 0; d < month.Days.Length; d++)
                    {
                        double day = 0.0;
                        foreach (float interval in month.Days[d].Intervals)
                            day += interval * hoursPerInterval;
                        total += day * (sunMonth != null ? sunMonth.GetTotalDaysInDayInterval(d) : 1);
                    }
                    total /= 1000.0;
                    monthlyTotalPower[m] = new ManagedCore.MonthlyPowerData(total, months[m]);
                    dailyAvgForMonthPower[m] = new ManagedCore.MonthlyPowerData(total / (sunMonth != null ? sunMonth.ActualDaysInMonth : month.Days.Length), months[m]);
                    year += total;
                }
                annualAcOutput = year;
            }
            ResultsStateChangeEventArgs = e;
        }

        #region Implement PvUnitsChanged
        // Whenever units are changed, results notify Item Changed events 
        public void UnitsChanged()
        {
            // Notify anyone interested that the UI (Graphs specifically) may need updating
            this.Notify(x => x.ResultsStateChangeEventArgs);
        }
        #endregion
        #region Private Member fields/properties
        //ResultsStateChangeEventArgs is updated by simulator every X hours, this object is use to transfer simulator data back to UI layer.
        ManagedCore.ScenarioSimulator.ResultsStateChangeEventArgs simulationResultUpdate = new ManagedCore.ScenarioSimulator.ResultsStateChangeEventArgs();
        /// <summary>
        /// Stays null until assigned, so bindings to HourlyAcOutput must tolerate null before the
        /// first simulation.
        /// </summary>
        BelroVel.MgSunYear<float> hourlyAcOutput;
        #endregion Private Member fields/properties
    }
}
