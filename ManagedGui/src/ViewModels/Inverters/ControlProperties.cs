namespace ManagedGui.ViewModels.Inverters
{
    /// <summary>
    /// Names of the inverter tree's bindable properties, as raised in PropertyChanged.
    /// </summary>
    internal static class ControlProperties
    {
        /// <summary>
        /// Bindings match PropertyChanged names by string, so each value must equal its property's
        /// name exactly. A mismatch raises no error; the bound control simply stops updating. Since
        /// these are const, callers have the text compiled in. Changing a value therefore requires
        /// rebuilding the code that uses it.
        /// </summary>
        internal static class Properties
        {
            public const string AllowEditNumberOfModulesPerString = "AllowEditNumberOfModulesPerString";
            public const string AnnualAcOutput = "AnnualAcOutput";
            public const string ContainsModules = "ContainsModules";
            public const string ContainsStrings = "ContainsStrings";
            public const string DcPowerSourcingError = "DcPowerSourcingError";
            public const string Definition = "Definition";
            public const string Enable = "Enable";
            public const string EnableAutoString = "EnableAutoString";
            public const string ErrorRangeMax = "ErrorRangeMax";
            public const string ErrorRangeMin = "ErrorRangeMin";
            public const string Idc = "Idc";
            public const string IdcErrorMsg = "IdcErrorMsg";
            public const string IndexAndName = "IndexAndName";
            public const string IsSelected = "IsSelected";
            public const string MaxNumberOfModulesPerString = "MaxNumberOfModulesPerString";
            public const string MinNumberOfModulesPerString = "MinNumberOfModulesPerString";
            public const string Name = "Name";
            public const string NumberOfModulesPerString = "NumberOfModulesPerString";
            public const string NumberOfModulesPerStringValid = "NumberOfModulesPerStringValid";
            public const string Pac = "Pac";
            public const string PacErrorMsg = "PacErrorMsg";
            public const string Pdc = "Pdc";
            public const string PdcErrorMsg = "PdcErrorMsg";
            public const string PvStringOrientation = "PvStringOrientation";
            public const string VMax = "VMax";
            public const string VMaxErrorMsg = "VMaxErrorMsg";
            public const string VMin = "VMin";
            public const string VMinErrorMsg = "VMinErrorMsg";
            public const string VocMax = "VocMax";
            public const string VocMaxErrorMsg = "VocMaxErrorMsg";
        }
    }
}
