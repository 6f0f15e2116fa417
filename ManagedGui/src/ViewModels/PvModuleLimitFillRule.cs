using System.Windows;

namespace ManagedGui.ViewModels
{
    /// <summary>
    /// The PV module numbers in a desgin could be limited by an option provided in the 'Module area'
    /// </summary>
    public enum PvModuleLimitFillRule
    {
        /// <summary>
        /// There is no limitaion on adding any number of PV modules or dummy modules.
        /// </summary>
        FillAll,
        /// <summary>
        /// The PV modules can only be distributed at a certain power ranges and contain any number of dummy modules.
        /// </summary>
        LimitKwp,
        /// <summary>
        /// The number of PV modules are limited and any number of dummy modules can be added.
        /// </summary>
        LimitNumModules
    }
}
