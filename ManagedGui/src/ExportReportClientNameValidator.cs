/*
 * Validation rule for the client name: it fails when the trimmed name is empty, and fails with the
 * offending characters listed when the name contains characters not allowed in a file name. The
 * client name is later used inside the proposed report file name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Controls;

namespace ManagedGui
{
    public class ExportReportClientNameValidator : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string name = (string)value;
            // Trimming first means a name made only of spaces fails as empty.
            name = name.Trim();
            if (string.IsNullOrEmpty(name))
            {
                return new ValidationResult(false, ManagedLocale.Locale.LoadString("ID_EXPORT_PDF_REPORT_CLIENT_NAME_EMPTY"));
            }

            Dictionary<char, char> invalidChars = ManagedCore.Utility.FindInvalidCharsInFileName(name);
            if (invalidChars.Count > 0)
            {
                StringBuilder invalidCharList = new StringBuilder();
                foreach (KeyValuePair<char, char> invalidChar in invalidChars)
                {
                    // Each key gets a trailing space, so keys '/' and ':' build "/ : ", and
                    // TrimEnd below turns that into "/ :".
                    invalidCharList.Append(string.Format("{0} ", invalidChar.Key));
                }
                return new ValidationResult(false, ManagedLocale.Locale.LoadString("ID_EXPORT_PDF_REPORT_CLIENT_NAME_INVALID_CHARS", "The name contains invalid characters:")
                    + Environment.NewLine + invalidCharList.ToString().TrimEnd());
            }

            // A passing result carries no error content.
            return new ValidationResult(true, null);
        }
    }
}
