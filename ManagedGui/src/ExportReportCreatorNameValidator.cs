/*
 * Validation rule for the creator name: it fails only when the trimmed name is empty and accepts
 * any other text, with no character check.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace ManagedGui
{
    public class ExportReportCreatorNameValidator : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string name = (string)value;
            name = name.Trim();
            if (string.IsNullOrEmpty(name))
            {
                return new ValidationResult(false, ManagedLocale.Locale.LoadString("ID_EXPORT_PDF_REPORT_CREATOR_NAME_EMPTY"));
            }

            return new ValidationResult(true, null);
        }
    }
}
