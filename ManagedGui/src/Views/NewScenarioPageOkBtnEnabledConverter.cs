/*
 * Multi-binding converter that folds the scenario name, module and inverter selections,
 * custom-equipment choices and a MeteoNorm flag into one bool. It returns true as soon as the name
 * fails NewScenarioPageNameValidator or a required selection is missing or incomplete. It returns
 * false when a MeteoNorm flag is set on a valid name or when every check passes, and null while no
 * wizard instance exists. ConvertBack returns null.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Globalization;
using Syncfusion.Windows.Tools.Controls;
using ManagedLocale;
using ManagedCore;
using ManagedGui.ViewModels;
using ManagedCore.Weather;

namespace ManagedGui.Views 
{
    public class NewScenarioPageOkBtnEnabledConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // ValidateName reads the wizard instance, so no result is produced without it.
            if (Views.SuperWizardView.Instance == null) return null;
            string error;
            bool pathValid = NewScenarioPageNameValidator.ValidateName(values[0] as string, out error);
            // The binding order is fixed: indexes 1 to 4 are nullable ints where -1 counts like no
            // value, 5 and 10 are combo boxes, 6 and 8 are custom equipment, 7 and 9 are custom
            // flags, and 11 is the MeteoNorm flag.
            int? intMod = values[1] as int?;
            int? intInvMod = values[2] as int?;
            int? intInv = values[3] as int?;
            int? intSamllInv = values[4] as int?;
            Equipment customModule = values[6] as Equipment;
            bool? customModuleSelected = values[7] as bool?;
            Equipment customInverter = values[8] as Equipment;
            bool? customInverterSelected = values[9] as bool?;
            bool? meteoNormSelected = values[11] as bool?;
            bool customModuleIsValid = false;
            bool customInverterIsValid = false;
            bool predefModuleIsValid = true, predefInverterIsValid = true;
            if (!pathValid)
                return true;
            // This is checked right after the name, so a set MeteoNorm flag yields false before
            // any equipment check.
            if (meteoNormSelected.HasValue && meteoNormSelected.Value) return false;
            // The condition reduces to intInvMod having a value other than -1, which then indexes
            // the combo box's list; for example, 2 selects the third item, which must be a
            // ModuleDefinition.
            if ((intInvMod != -1 || !intInvMod.HasValue) && intInvMod.HasValue)
            {
                ComboBox cb = values[5] as ComboBox;
                List<Equipment> modules = cb.ItemsSource as List<Equipment>;
                ModuleDefinition md = modules[intInvMod.Value] as ModuleDefinition;
                if (md.DataIncomplete())
                    predefModuleIsValid = false;
            }
            // This is the same test for intSamllInv, applied to the inverter list in values[10].
            if ((intSamllInv != -1 || !intSamllInv.HasValue) && intSamllInv.HasValue)
            {
                ComboBox cb = values[10] as ComboBox;
                List<Equipment> inverters = cb.ItemsSource as List<Equipment>;
                InverterDefinition inv = inverters[intSamllInv.Value] as InverterDefinition;
                if (inv.DataIncomplete())
                    predefInverterIsValid = false;
            }
            // values[7] and values[9] must be bools here, because .Value on an empty nullable
            // throws InvalidOperationException.
            if (customModuleSelected.Value)
            {
                customModuleIsValid = (customModule != null);
            }
            if (customInverterSelected.Value)
            {
                customInverterIsValid = customInverter != null;
            }
            // A custom choice counts only if its equipment is not null, and a predefined choice
            // counts only if its data is complete.
            if (customModuleSelected.Value && !customModuleIsValid) return true;
            if (customInverterSelected.Value && !customInverterIsValid) return true;
            if (!customModuleSelected.Value && !predefModuleIsValid) return true;
            if (!customInverterSelected.Value && !predefInverterIsValid) return true;
            // Without a custom module, both intMod and intInvMod must be set; for example, intMod
            // 3 with intInvMod -1 returns true.
            if (!customModuleSelected.Value)
            {
                if (intMod == -1 || !intMod.HasValue) return true;
                if (intInvMod == -1 || !intInvMod.HasValue) return true;
            }
            if (!customInverterSelected.Value)
            {
                if (intInv == -1 || !intInv.HasValue) return true;
                if (intSamllInv == -1 || !intSamllInv.HasValue) return true;
            }
            // Reached only when the name is valid and every required selection is present and
            // complete.
            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
