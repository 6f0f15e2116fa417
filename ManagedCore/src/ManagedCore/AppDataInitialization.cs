using System.Collections.Generic;

namespace ManagedCore
{
    /// <summary>
    /// Start-up preparation of the application data folder.
    /// </summary>
    public static class AppDataInitialization
    {
        /// <summary>
        /// Called at start-up with the host's module keys, before the installed equipment
        /// databases are copied to the application data folder. Nothing in the tree says what the
        /// keys change in the equipment database, so this does nothing.
        /// </summary>
        public static void UpdateEquipmentDatabase(List<string> moduleKeys)
        {
        }
    }
}
