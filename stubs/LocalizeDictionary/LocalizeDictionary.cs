// Stands in for LocalizeDictionary of the WPF localisation library the GUI used: the UI culture
// that the GUI sets from the host's language and reads when it formats text. Only the members
// ManagedGui calls (Instance, Culture). It sits in ManagedLocale, the namespace its callers
// import.
using System.Globalization;

namespace ManagedLocale
{
    public class LocalizeDictionary
    {
        static readonly LocalizeDictionary instance = new LocalizeDictionary();

        CultureInfo culture = CultureInfo.CurrentUICulture;

        public static LocalizeDictionary Instance
        {
            get { return instance; }
        }

        public CultureInfo Culture
        {
            get { return culture; }
            set { culture = value; }
        }
    }
}
