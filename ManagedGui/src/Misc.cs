/*
 * WPF value converters that turn scenario state and chart-mode enums into Visibility, bool and
 * string values for data bindings. Two converters scan each scenario of a
 * ScenarioManagerController for a Complete AC status and return opposite visibilities. Four
 * converters pair one enum member with true and map false back to a sibling member, so two bound
 * booleans can switch a mode. The rest turn a month index into a localized month label and turn
 * simulation results into status and tooltip text.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;
using System.Windows.Forms;


namespace ManagedGui
{
	#region NoCompleteScenariosConverter

	/// <summary>
	/// Takes a ScenarioManagerController and returns Visibility
	/// </summary>
	[ValueConversion(typeof(ScenarioManagerController), typeof(Visibility))]
	public class NoCompleteScenariosConverter : IValueConverter
	{
		/// <summary>
		/// Returns Hidden as soon as any scenario reports AC status Complete, and Visible when no
		/// scenario has completed, including when the scenario list is empty.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			ScenarioManagerController vSMC = value as ScenarioManagerController;

			// A null value, or one that is not a ScenarioManagerController, yields Visible, so the
			// element shows before a controller is bound.
			if (vSMC == null)
			{
				return Visibility.Visible;
			}

			foreach (var s in vSMC.ScenarioManager.Scenarios)
			{
				ScenarioController vSC = vSMC.GetScenarioController(s);

				if (vSC.ScenarioResults.ResultsStateChangeEventArgs.AcStatus == ManagedCore.ScenarioSimulator.Status.Complete)
				{
					return Visibility.Hidden;
				}
			}
			return Visibility.Visible;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}
	}
	#endregion

	#region HasCompleteScenariosConverter

	/// <summary>
	/// Takes a ScenarioManagerController and returns Visibility
	/// </summary>
	[ValueConversion(typeof(ScenarioManagerController), typeof(Visibility))]
	public class HasCompleteScenariosConverter : IValueConverter
	{
		/// <summary>
		/// Mirrors NoCompleteScenariosConverter: Visible once any scenario is Complete, Hidden when
		/// none are. A null controller also yields Visible here, so both converters show their
		/// elements in that case.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			ScenarioManagerController vSMC = value as ScenarioManagerController;

			if (vSMC == null)
			{
				return Visibility.Visible;
			}

			foreach (var s in vSMC.ScenarioManager.Scenarios)
			{
				ScenarioController vSC = vSMC.GetScenarioController(s);

				if (vSC.ScenarioResults.ResultsStateChangeEventArgs.AcStatus == ManagedCore.ScenarioSimulator.Status.Complete)
				{
					return Visibility.Visible;
				}
			}
			return Visibility.Hidden;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}
	}
	#endregion

	#region DoubleIndexToMonthStringConverter

	/// <summary>
	/// Converts a double (0-11) to a string for the month name
	/// </summary>
	[ValueConversion(typeof(double), typeof(string))]
	public class DoubleIndexToMonthStringConverter : IValueConverter
	{
		/// <summary>
		/// Accepts a number or numeric string through ToString and double.Parse; a non-numeric
		/// value makes double.Parse throw. For example, 2.6 rounds to 3 and returns the fourth
		/// localized month name followed by a colon.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null)
				return string.Empty;

			double incoming = double.Parse(value.ToString());

			// Math.Round with default midpoint handling rounds halves to even, so 2.5 becomes 2
			// and 3.5 becomes 4.
			int index = System.Convert.ToInt32(Math.Round(incoming, 0));

            // Month names are loaded from locale resources on every call; index 0 maps to Month01
            // and index 11 to Month12.
            string[] monthNames = new[] {ManagedLocale.Locale.LoadString("Month01"), ManagedLocale.Locale.LoadString("Month02"), ManagedLocale.Locale.LoadString("Month03"), ManagedLocale.Locale.LoadString("Month04"), ManagedLocale.Locale.LoadString("Month05"), ManagedLocale.Locale.LoadString("Month06"), ManagedLocale.Locale.LoadString("Month07"), ManagedLocale.Locale.LoadString("Month08"), ManagedLocale.Locale.LoadString("Month09"), ManagedLocale.Locale.LoadString("Month10"), ManagedLocale.Locale.LoadString("Month11"), ManagedLocale.Locale.LoadString("Month12") };

			// Indices outside 0–11, such as -1 or 12, give an empty string instead of an
			// out-of-range exception.
			if (index < 0 || index >= monthNames.Length)
			{
				return string.Empty;
			}

			return monthNames[index] + ":";
		}

		public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}
	}

	#endregion

	#region ChartDisplayToTotalMonthCheckedConverter

	/// <summary>
	/// Works in a pair with ChartDisplayToDailyCheckedConverter: each maps its own
	/// ChartDataTypeEnum member to true, and each maps false back to the other member, so
	/// MonthlyTotal and Daily toggle between two bound booleans.
	/// </summary>
	[ValueConversion(typeof(ResultsArea.ChartDataTypeEnum), typeof(bool))]
	public class ChartDisplayToTotalMonthCheckedConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
            // The value must be a boxed ChartDataTypeEnum; the unboxing cast throws for null or
            // any other type.
            return ((ResultsArea.ChartDataTypeEnum)value == ResultsArea.ChartDataTypeEnum.MonthlyTotal) ? true : false;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
            // false yields Daily, so any other enum member can never be produced in this
            // direction.
            return (bool)value ? ResultsArea.ChartDataTypeEnum.MonthlyTotal : ResultsArea.ChartDataTypeEnum.Daily;
		}
	}

	#endregion

	#region ChartDisplayToDailyCheckedConverter

	[ValueConversion(typeof(ResultsArea.ChartDataTypeEnum), typeof(bool))]
    public class ChartDisplayToDailyCheckedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (ResultsArea.ChartDataTypeEnum)value == ResultsArea.ChartDataTypeEnum.Daily ? true : false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // false yields MonthlyTotal, the counterpart of
            // ChartDisplayToTotalMonthCheckedConverter.
            return (bool)value ? ResultsArea.ChartDataTypeEnum.Daily : ResultsArea.ChartDataTypeEnum.MonthlyTotal;
        }
    }

    #endregion

	#region ChartPowerCompareCheckedConverter

	/// <summary>
	/// Same scheme for PowerSummaryTypeEnum: ComparePowerData maps to true, and false maps back to
	/// CombinePowerData; ChartPowerCombineCheckedConverter is its mirror.
	/// </summary>
	[ValueConversion(typeof(ResultsArea.PowerSummaryTypeEnum), typeof(bool))]
    public class ChartPowerCompareCheckedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) 
        {
            return (ResultsArea.PowerSummaryTypeEnum)value == ResultsArea.PowerSummaryTypeEnum.ComparePowerData ? true : false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (bool)value ? ResultsArea.PowerSummaryTypeEnum.ComparePowerData : ResultsArea.PowerSummaryTypeEnum.CombinePowerData;
        }
    }

    #endregion

	#region ChartPowerCombineCheckedConverter

	[ValueConversion(typeof(ResultsArea.PowerSummaryTypeEnum), typeof(bool))]
    public class ChartPowerCombineCheckedConverter : IValueConverter
        {
            /// <summary>
            /// true only for CombinePowerData; the value must be a boxed PowerSummaryTypeEnum or
            /// the cast throws.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return (ResultsArea.PowerSummaryTypeEnum)value == ResultsArea.PowerSummaryTypeEnum.CombinePowerData ? true : false;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return (bool)value ? ResultsArea.PowerSummaryTypeEnum.CombinePowerData : ResultsArea.PowerSummaryTypeEnum.ComparePowerData;
            }
        }

    #endregion

	#region ScenarioControllerToStatusConverter

	/// <summary>
	/// Return a generic status string for a ScenarioController when multiple values are bound in StatusLine
	/// </summary>
	public class ScenarioControllerToStatusConverter : System.Windows.Data.IMultiValueConverter
	{
		/// <summary>
		/// Expects exactly two values, the results event args first and the ScenarioController
		/// second; any other count or a null entry gives an empty string.
		/// </summary>
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
            if (values.Length != 2 || values[0] == null || values[1] == null)
                return string.Empty;
                                   
			// A direct cast, so a first value of another type throws instead of falling back to
			// empty text.
			var eventArgs = (ManagedCore.ScenarioSimulator.ResultsStateChangeEventArgs)values[0];
            var controller = values[1] as ScenarioController;

            if (controller == null)
                return Visibility.Visible;

            string status = string.Empty;

			// PvSystemOk with Complete AC gives output and derate text, PvSystemOk otherwise gives
			// the modeling label, PvSystemIncomplete gives the not-yet-modeled label, and any
			// other system status leaves the string empty.
			if (eventArgs.SystemStatus == ManagedCore.ScenarioSimulator.SystemStatuses.PvSystemOk)
			{
                if (eventArgs.AcStatus == ManagedCore.ScenarioSimulator.Status.Complete)
                {
                    // N0 rounds to a whole number with current-culture group separators; for
                    // example, 12345.6 becomes "12,346" under en-US.
                    status = controller.ScenarioResults.AnnualAcOutput.ToString("N0") + " kWh/year, " + ManagedLocale.Locale.LoadString("StatusLbl_EstimatedDerating");

                    status += string.Format(" {0}%", controller.Scenario.DeratingFactor.ComputeOverallDisplayedAcToDcDerateFactor());
                }
                else
                    status = ManagedLocale.Locale.LoadString("StatusLbl_Modeling");
			}
			else
			{
                if (eventArgs.SystemStatus == ManagedCore.ScenarioSimulator.SystemStatuses.PvSystemIncomplete)
                {
                    status = ManagedLocale.Locale.LoadString("FRM_Main_Lbl_NotYetModeled");
                }
			}
			return status;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}
	}
	#endregion

    /// <summary>
    /// Takes a ResultsStateChangeEventArgs and returns a string for the tool tip
    /// </summary>
    [ValueConversion(typeof(ManagedCore.ScenarioSimulator.ResultsStateChangeEventArgs), typeof(string))]
    public class ResultsToToolTipWarningConverter : IValueConverter
    {
        /// <summary>
        /// Builds one line per design warning, each prefixed with "» ", joined by
        /// Environment.NewLine. Null args, a null list or an empty list give an empty string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (value == null)
                    return string.Empty;

                var resultsArgs = (ManagedCore.ScenarioSimulator.ResultsStateChangeEventArgs)value;

                if (resultsArgs.DesignWarningInfos == null)
                    return string.Empty;

                if (resultsArgs.DesignWarningInfos.Count == 0)
                    return string.Empty;

                string toolTipString = string.Empty;

                foreach (var d in resultsArgs.DesignWarningInfos)
                {
                    switch (d.Error)
                    {
                        case ManagedCore.ScenarioSimulator.DesignWarning.InverterError:
                            {
                                // The newline goes only between entries, so the result has no
                                // leading or trailing blank line.
                                if (toolTipString != string.Empty)
                                    toolTipString += Environment.NewLine;

                                toolTipString += "\xbb ";

                                toolTipString += ManagedLocale.Locale.FormatString("SummaryInfo_ControllerOverloading", d.ErrorContent);
                                break;
                            }
                        default:
                            // This throw is caught below, so a single warning of any other kind
                            // blanks the whole tooltip rather than dropping just that entry.
                            throw new ArgumentOutOfRangeException();
                    }
                }
                return toolTipString;
            }
            catch (Exception)
            {
                // Any exception, including a cast failure on a value of the wrong type, ends as an
                // empty tooltip.
                return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

}
