using ManagedLocale;

namespace ManagedGui
{
    /// <summary>
    /// The save dialog of the yield (results) exports: a file of the given extension, offered
    /// under the default name. Returns false when the user cancels.
    /// </summary>
    public static class YieldDialog
    {
        public static bool ExportFile(string extension, string defaultFileName, ref string fileName, string initialDirectory)
        {
            string ext = extension.TrimStart('*', '.');
            string filter = string.Format("{0} (*.{0})|*.{0}", ext);
            return LocalUserSettings.GetSaveFileNameFromUser(Locale.LoadString("Save"), filter, ref fileName,
                defaultFileName + "." + ext, initialDirectory);
        }
    }
}
