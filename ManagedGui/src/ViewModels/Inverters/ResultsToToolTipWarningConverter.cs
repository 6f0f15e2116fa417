/*
 * Turns a collection of system warnings into the text of a tooltip, one line per recognised
 * warning code, and is used in one direction only. Each recognised entry adds a short tag followed
 * by localized text, and a line break is placed only between entries. Most entries convert their
 * temperature from the system unit into the user's unit. If any such entry appears, a blank line
 * and a note about the unit preferences follow. Null input, an empty collection, or one holding
 * only codes that are not handled all give an empty string.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Data;
using ManagedCore;
using static ManagedCore.ScenarioSimulator;
using ManagedLocale;

namespace ManagedGui.ViewModels.Inverters
{
    /// <summary>
    /// The attribute only declares the source and target types for tools; it does not limit what
    /// Convert receives.
    /// </summary>
    [ValueConversion(typeof(ObservableCollection<SystemWarningInfo>), typeof(string))]
    public class ResultsToToolTipWarningConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }
            // A direct cast, so a value of any other type throws InvalidCastException instead of
            // yielding an empty tooltip.
            var systemWarnings = (ObservableCollection<SystemWarningInfo>)value;
            if (systemWarnings.Count == 0)
                return string.Empty;
            string toolTip = string.Empty;
            // Becomes true for any of the four cases that format a converted temperature, and
            // decides whether the unit note is appended at the end.
            bool hasUnitNames = false;
            for (int i = 0; i < systemWarnings.Count; i++)
            {
                switch (systemWarnings[i].Error)
                {
                    case SystemWarning.WARNING_COMPONENT_SURGE:
                        // A break is inserted only when text already exists, which keeps the first
                        // line from starting with one. For example, a surge warning followed by a
                        // temperature difference warning yields "SURGE: ..." then a new line with
                        // "TEMP_DELTA: ...".
                        if (toolTip != string.Empty)
                        {
                            toolTip += Environment.NewLine;
                        }
                        toolTip += "SURGE: ";
                        // Temp is converted from the system unit (Celsius) into the user's temperature
                        // unit, and the unit abbreviation is passed as the last argument.
                        toolTip += Locale.FormatString("Exceeds Absolute Maximum of: {0}{1} °{2}", Environment.NewLine, systemWarnings[i].Value, Units.Instance.ConvertFromSystem(UnitType.Temperature, systemWarnings[i].Temp), systemWarnings[i].Limit, Units.Instance.TemperatureUserUnit.Abbreviation);
                        hasUnitNames = true;
                        break;
                    case SystemWarning.ERROR_COMPONENT_SURGE:
                        if (toolTip != string.Empty)
                        {
                            toolTip += Environment.NewLine;
                        }
                        toolTip += "SURGE: ";
                        toolTip += Locale.FormatString("Exceeds Maximum of: {0}{1} °{2}", Environment.NewLine, systemWarnings[i].Value, Units.Instance.ConvertFromSystem(UnitType.Temperature, systemWarnings[i].Temp), systemWarnings[i].Limit, Units.Instance.TemperatureUserUnit.Abbreviation);
                        hasUnitNames = true;
                        break;
                    case SystemWarning.WARNING_COMPONENT_VDC_VIOLATION_ALL_POWER_LEVELS:
                        if (toolTip != string.Empty)
                        {
                            toolTip += Environment.NewLine;
                        }
                        toolTip += "OPTMIZER_OPERATION: ";
                        toolTip += Locale.FormatString("Module String Vdc operating range will exceed Optimizer Vdc limits in low temperature limit of: {0} °{1} / {2} °{3}", Environment.NewLine, systemWarnings[i].Value, Units.Instance.ConvertFromSystem(UnitType.Temperature, systemWarnings[i].Temp), systemWarnings[i].Limit, Units.Instance.TemperatureUserUnit.Abbreviation);
                        hasUnitNames = true;
                        break;
                    case SystemWarning.TEMP_DIFFERENCE_WARNING:
                        if (toolTip != string.Empty)
                        {
                            toolTip += Environment.NewLine;
                        }
                        toolTip += "TEMP_DELTA: ";
                        // This entry passes only the line break, Value and Limit, with no temperature conversion
                        // and no unit, so it leaves hasUnitNames unchanged.
                        toolTip += Locale.FormatString("Exceeds Warning {0}{1} / {2}", Environment.NewLine, systemWarnings[i].Value, systemWarnings[i].Limit);
                        break;
                    case SystemWarning.VDC_BALANCE_VIOLATION_ALL_POWER_LEVELS:
                        if (toolTip != string.Empty)
                        {
                            toolTip += Environment.NewLine;
                        }
                        toolTip += "VDC_BALANCE: ";
                        toolTip += Locale.FormatString("Module String VDC imbalance limits will be exceeded for all power levels in low limit of: {0} °{1} / {2} °{3}", Environment.NewLine, systemWarnings[i].Value, Units.Instance.ConvertFromSystem(UnitType.Temperature, systemWarnings[i].Temp), systemWarnings[i].Limit, Units.Instance.TemperatureUserUnit.Abbreviation);
                        hasUnitNames = true;
                        break;
                    // These codes and any code matched by no case add no text and leave
                    // hasUnitNames as it was.
                    case SystemWarning.ERROR_COMPONENT_VMP_TOO_LARGE:
                    case SystemWarning.ERROR_COMPONENT_ABERRANT_CE_EFFICIENCY:
                    case SystemWarning.ERROR_COMPONENT_CE_EFFICIENCY_IN_POWERLEVEL:
                    case SystemWarning.ERROR_G01_VS_G98_INCOMPLETE_InverterVoltageCurve:
                    case SystemWarning.DC_STRING_MIN_AC_OPERATING_POWER_HIGH_WARNING:
                        break;
                }
            }
            // For example, a collection holding only a TEMP_DIFFERENCE_WARNING gets no note, but
            // adding one surge warning adds two line breaks and then the note after both entries.
            if (hasUnitNames)
            {
                toolTip += Environment.NewLine;
                toolTip += Environment.NewLine;
                toolTip += Locale.LoadString("Changing the unit preferences in the Options window will change these temperature limits");
            }
            return toolTip;
        }

        /// <summary>
        /// Always returns null, so the tooltip text is never converted back into warnings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
