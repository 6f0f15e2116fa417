/*
 * Checks a proposed scenario name and produces a localized error for the first rule it breaks. The
 * rules are checked in this order: invalid file-name characters, empty, too long for the session's
 * scenario path, then the same name as an existing scenario. Validate wraps the same check for WPF
 * binding, and the OK-button converter calls ValidateName directly.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using ManagedCore;
using ManagedGui.ViewModels;
using ManagedLocale;
using System.Text;
using System.Collections.Generic;
using ManagedCore.Weather;

namespace ManagedGui.Views
{
    public class NewScenarioPageNameValidator : ValidationRule 
    {
        public static bool ValidateName(string newName, out string error)
        {
            // A null name becomes empty, and surrounding whitespace is removed before every check,
            // so "  A  " is checked as "A".
            newName = (newName ?? string.Empty).Trim();
            //check for invalid chars
            Dictionary<char, char> invalidChars = ManagedCore.Utility.FindInvalidCharsInFileName(newName);
            StringBuilder sb;
            if (invalidChars.Count > 0)
            {
                // One localized line is formatted for each invalid character found, with that
                // character as its argument.
                sb = new StringBuilder();
                foreach (KeyValuePair<char, char> kvp in invalidChars)
                {
                    sb.Append(String.Format(Locale.LoadString("ScenarioPath.Error.InvalidCharacter"), kvp.Key));
                }
                // TrimEnd with an empty array strips trailing whitespace from the joined character
                // list.
                error = Locale.LoadString("ScenarioPath.Error.InvalidCharacterCombined") + Environment.NewLine + sb.ToString().TrimEnd(new char[0]);
                return false;
            }

            // A name made only of whitespace is empty here because it was trimmed.
            if (newName.Length == 0)
            {
                error = Locale.LoadString("ScenarioPath.Error.Empty");
                return false;
            }

            //check for invalid length
            Session session = (SuperWizardView.Instance.DataContext as SuperWizardViewModel).Scenario.ParentScenarioManager.ParentSession;
            // The session comes from the wizard's data context, so SuperWizardView.Instance must
            // be set before this check runs.
            if (!session.ScenarioPathFileLengthValid(newName))
            {
                error = Locale.LoadString("ScenarioPath.Error.FilenameTooLong");
                return false;
            }

            //check for dups
            foreach (string savedName in SuperWizardView.mCurrentScenarioNames)
            {
                // Case is ignored under the current culture, so "Roof" clashes with a saved
                // "roof".
                if (String.Equals(newName, savedName, StringComparison.CurrentCultureIgnoreCase))
                {
                    error = Locale.LoadString("ScenarioPath.Error.Duplicate");
                    return false;
                }
            }
            error = string.Empty;
            return true;
        }

        #region ValidationRule Members

        public override System.Windows.Controls.ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string error;
            // A value that is not a string becomes null and is reported as an empty name.
            bool valid = ValidateName(value as string, out error);
            return new ValidationResult(valid, error);
        }

        #endregion
    }
}
