namespace ManagedGui.Properties {
    internal partial class Resources {
        
        /// <summary>
        /// Each property returns the text stored under its key for the culture in cukG9oPBTXG.
        /// ResourceManager looks first in that culture's resources, then in its parent cultures,
        /// and finally in the neutral resources. The key literal must match the resource entry
        /// exactly, including case. Renaming the property is harmless, but changing the literal
        /// without changing the entry makes the getter return null.
        /// </summary>
        internal static string IDS_Selected {
            get {
                // The text is looked up again on every read and is never cached here. A change to
                // the culture takes effect on the next access, so callers must read the property
                // again instead of keeping an earlier result.
                return ResourceManager.GetString("IDS_Selected", cukG9oPBTXG);
            }
        }
        
        /// <summary>
        /// The Multiple and One keys come in pairs, so the caller chooses the singular or plural
        /// wording. Adding a selectable item type needs both keys in every translated resource set.
        /// </summary>
        internal static string IDS_SelectedMultipleCorners {
            get {
                return ResourceManager.GetString("IDS_SelectedMultipleCorners", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SelectedMultipleModules {
            get {
                return ResourceManager.GetString("IDS_SelectedMultipleModules", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SelectedMultipleNoModuleZones {
            get {
                return ResourceManager.GetString("IDS_SelectedMultipleNoModuleZones", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SelectedOneCorner {
            get {
                return ResourceManager.GetString("IDS_SelectedOneCorner", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SelectedOneModule {
            get {
                return ResourceManager.GetString("IDS_SelectedOneModule", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SelectedOneNoModuleZone {
            get {
                return ResourceManager.GetString("IDS_SelectedOneNoModuleZone", cukG9oPBTXG);
            }
        }
        
        /// <summary>
        /// Summary texts may contain placeholders for string.Format. Keep those placeholders when
        /// translating, or formatting at the call site can throw.
        /// </summary>
        internal static string IDS_SelectedStationDataSummary {
            get {
                return ResourceManager.GetString("IDS_SelectedStationDataSummary", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SelectEquipment {
            get {
                return ResourceManager.GetString("IDS_SelectEquipment", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SelectFromAListOfWeatherStations {
            get {
                return ResourceManager.GetString("IDS_SelectFromAListOfWeatherStations", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Selection {
            get {
                return ResourceManager.GetString("IDS_Selection", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SelectionIsInvalid {
            get {
                return ResourceManager.GetString("IDS_SelectionIsInvalid", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SelectMinMaxTempSource {
            get {
                return ResourceManager.GetString("IDS_SelectMinMaxTempSource", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SelectStation {
            get {
                return ResourceManager.GetString("IDS_SelectStation", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SelectTheWeatherSource {
            get {
                return ResourceManager.GetString("IDS_SelectTheWeatherSource", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SelectWeather {
            get {
                return ResourceManager.GetString("IDS_SelectWeather", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SelectWeatherStation {
            get {
                return ResourceManager.GetString("IDS_SelectWeatherStation", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SelectWhichDesignsToExport {
            get {
                return ResourceManager.GetString("IDS_SelectWhichDesignsToExport", cukG9oPBTXG);
            }
        }
        
        /// <summary>
        /// Country, state and prefecture names are ordinary keys like the rest. Their display order
        /// follows the caller's sorting, not the order of the properties here.
        /// </summary>
        internal static string IDS_Senegal {
            get {
                return ResourceManager.GetString("IDS_Senegal", cukG9oPBTXG);
            }
        }
        
        /// <summary>
        /// This short key sits among the country names only because the properties are listed
        /// alphabetically. Its placement carries no other meaning.
        /// </summary>
        internal static string IDS_Sep {
            get {
                return ResourceManager.GetString("IDS_Sep", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Serbia {
            get {
                return ResourceManager.GetString("IDS_Serbia", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Session {
            get {
                return ResourceManager.GetString("IDS_Session", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SessionDesignSummary {
            get {
                return ResourceManager.GetString("IDS_SessionDesignSummary", cukG9oPBTXG);
            }
        }
        
        /// <summary>
        /// Both session-location messages come from the same lookup path. If a translation lacks
        /// either key, the neutral text is shown, not an empty string.
        /// </summary>
        internal static string IDS_SessionLocationChangedUpdateMeteonormWeather {
            get {
                return ResourceManager.GetString("IDS_SessionLocationChangedUpdateMeteonormWeather", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SessionLocationChangedUpdateMinMax {
            get {
                return ResourceManager.GetString("IDS_SessionLocationChangedUpdateMinMax", cukG9oPBTXG);
            }
        }
        
        /// <summary>
        /// The four side setbacks have separate keys so each edge label can be translated on its
        /// own. Keep all of them present in every culture so the labels match.
        /// </summary>
        internal static string IDS_Setback {
            get {
                return ResourceManager.GetString("IDS_Setback", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SetbackBottom {
            get {
                return ResourceManager.GetString("IDS_SetbackBottom", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SetbackDistance {
            get {
                return ResourceManager.GetString("IDS_SetbackDistance", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SetbackLeft {
            get {
                return ResourceManager.GetString("IDS_SetbackLeft", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SetbackRight {
            get {
                return ResourceManager.GetString("IDS_SetbackRight", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SetbackTop {
            get {
                return ResourceManager.GetString("IDS_SetbackTop", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Shading {
            get {
                return ResourceManager.GetString("IDS_Shading", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Shape {
            get {
                return ResourceManager.GetString("IDS_Shape", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Shiga {
            get {
                return ResourceManager.GetString("IDS_Shiga", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Shimane {
            get {
                return ResourceManager.GetString("IDS_Shimane", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Shizuoka {
            get {
                return ResourceManager.GetString("IDS_Shizuoka", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_ShortCircuitCurrent {
            get {
                return ResourceManager.GetString("IDS_ShortCircuitCurrent", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_ShowAngles {
            get {
                return ResourceManager.GetString("IDS_ShowAngles", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_ShowDistances {
            get {
                return ResourceManager.GetString("IDS_ShowDistances", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_ShowGridLines {
            get {
                return ResourceManager.GetString("IDS_ShowGridLines", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_ShowInsolation {
            get {
                return ResourceManager.GetString("IDS_ShowInsolation", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_ShowRulers {
            get {
                return ResourceManager.GetString("IDS_ShowRulers", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_ShutDownApplication {
            get {
                return ResourceManager.GetString("IDS_ShutDownApplication", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SimulationResultsProvidedBy {
            get {
                return ResourceManager.GetString("IDS_SimulationResultsProvidedBy", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Singapore {
            get {
                return ResourceManager.GetString("IDS_Singapore", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SiteView {
            get {
                return ResourceManager.GetString("IDS_SiteView", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Slope {
            get {
                return ResourceManager.GetString("IDS_Slope", cukG9oPBTXG);
            }
        }
        
        /// <summary>
        /// The key contains underscores and letters in place of punctuation, and the lookup uses
        /// the key exactly as written here. Edit the literal only together with the resource entry.
        /// </summary>
        internal static string IDS_Slovakia_PSlovak_RepublicP {
            get {
                return ResourceManager.GetString("IDS_Slovakia_PSlovak_RepublicP", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Slovenia {
            get {
                return ResourceManager.GetString("IDS_Slovenia", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Soiling {
            get {
                return ResourceManager.GetString("IDS_Soiling", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SoilingRange {
            get {
                return ResourceManager.GetString("IDS_SoilingRange", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SolarAccess {
            get {
                return ResourceManager.GetString("IDS_SolarAccess", cukG9oPBTXG);
            }
        }
        
        /// <summary>
        /// The product name is also a localized key, so a culture may override it. Leaving it out
        /// of a culture's resources falls back to the neutral value.
        /// </summary>
        internal static string IDS_LanlevioPvDesigner {
            get {
                return ResourceManager.GetString("IDS_LanlevioPvDesigner", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_South_Africa {
            get {
                return ResourceManager.GetString("IDS_South_Africa", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_South_Carolina {
            get {
                return ResourceManager.GetString("IDS_South_Carolina", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_South_Dakota {
            get {
                return ResourceManager.GetString("IDS_South_Dakota", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SpacingBetweenModules {
            get {
                return ResourceManager.GetString("IDS_SpacingBetweenModules", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Spain {
            get {
                return ResourceManager.GetString("IDS_Spain", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SpecialNumericSingleParameter {
            get {
                return ResourceManager.GetString("IDS_SpecialNumericSingleParameter", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SpecifyTypeAndLocationOfModulesOnLayoutPlane {
            get {
                return ResourceManager.GetString("IDS_SpecifyTypeAndLocationOfModulesOnLayoutPlane", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SpecifyTypeOfInverterAndNumberOfInvertersInDesign {
            get {
                return ResourceManager.GetString("IDS_SpecifyTypeOfInverterAndNumberOfInvertersInDesign", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Sri_Lanka {
            get {
                return ResourceManager.GetString("IDS_Sri_Lanka", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_StateProvince {
            get {
                return ResourceManager.GetString("IDS_StateProvince", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Station {
            get {
                return ResourceManager.GetString("IDS_Station", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_StationName {
            get {
                return ResourceManager.GetString("IDS_StationName", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_String {
            get {
                return ResourceManager.GetString("IDS_String", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_StringConnection {
            get {
                return ResourceManager.GetString("IDS_StringConnection", cukG9oPBTXG);
            }
        }
        
        /// <summary>
        /// The connected and disconnected texts are alternatives chosen by the caller from a
        /// string's state. Both must exist in each culture for the status to read consistently.
        /// </summary>
        internal static string IDS_StringIsConnected {
            get {
                return ResourceManager.GetString("IDS_StringIsConnected", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_StringIsDisconnected {
            get {
                return ResourceManager.GetString("IDS_StringIsDisconnected", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_StringProperties {
            get {
                return ResourceManager.GetString("IDS_StringProperties", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Strings {
            get {
                return ResourceManager.GetString("IDS_Strings", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SummaryPdf {
            get {
                return ResourceManager.GetString("IDS_SummaryPdf", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Sweden {
            get {
                return ResourceManager.GetString("IDS_Sweden", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Switzerland {
            get {
                return ResourceManager.GetString("IDS_Switzerland", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Syrian_Arab_Republic {
            get {
                return ResourceManager.GetString("IDS_Syrian_Arab_Republic", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SystemAvailability {
            get {
                return ResourceManager.GetString("IDS_SystemAvailability", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SystemAvailabilityRange {
            get {
                return ResourceManager.GetString("IDS_SystemAvailabilityRange", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SystemIncomplete {
            get {
                return ResourceManager.GetString("IDS_SystemIncomplete", cukG9oPBTXG);
            }
        }
        
        /// <summary>
        /// The SystemWarning keys are looked up separately. The message chosen depends on the
        /// caller's checks, not on anything in this class.
        /// </summary>
        internal static string IDS_SystemWarningMaxAcPowerExceeded {
            get {
                return ResourceManager.GetString("IDS_SystemWarningMaxAcPowerExceeded", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SystemWarningMaxCurrentExceeded {
            get {
                return ResourceManager.GetString("IDS_SystemWarningMaxCurrentExceeded", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SystemWarningMaxPowerExceeded {
            get {
                return ResourceManager.GetString("IDS_SystemWarningMaxPowerExceeded", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SystemWarningMaxVExceeded {
            get {
                return ResourceManager.GetString("IDS_SystemWarningMaxVExceeded", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SystemWarningMaxVocExceeded {
            get {
                return ResourceManager.GetString("IDS_SystemWarningMaxVocExceeded", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SystemWarningMinVNotMet {
            get {
                return ResourceManager.GetString("IDS_SystemWarningMinVNotMet", cukG9oPBTXG);
            }
        }
        
        /// <summary>
        /// The NoMax and NoMin keys are separate from the Exceeded and NotMet keys, so a missing
        /// limit and a broken limit produce different messages.
        /// </summary>
        internal static string IDS_SystemWarningNoMaxCurrentSpecified {
            get {
                return ResourceManager.GetString("IDS_SystemWarningNoMaxCurrentSpecified", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SystemWarningNoMaxPowerSpecified {
            get {
                return ResourceManager.GetString("IDS_SystemWarningNoMaxPowerSpecified", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SystemWarningNoMaxVocSpecified {
            get {
                return ResourceManager.GetString("IDS_SystemWarningNoMaxVocSpecified", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SystemWarningNoMaxVSpecified {
            get {
                return ResourceManager.GetString("IDS_SystemWarningNoMaxVSpecified", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SystemWarningNoMinVSpecified {
            get {
                return ResourceManager.GetString("IDS_SystemWarningNoMinVSpecified", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_SystemWarningStringsMismatched {
            get {
                return ResourceManager.GetString("IDS_SystemWarningStringsMismatched", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Taiwan {
            get {
                return ResourceManager.GetString("IDS_Taiwan", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_TemperatureCoefficientNominalPower {
            get {
                return ResourceManager.GetString("IDS_TemperatureCoefficientNominalPower", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_TemperatureCoefficientOpenCircuitVoltage {
            get {
                return ResourceManager.GetString("IDS_TemperatureCoefficientOpenCircuitVoltage", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_TemperatureCoefficientShortCircuitCurrent {
            get {
                return ResourceManager.GetString("IDS_TemperatureCoefficientShortCircuitCurrent", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_TemperatureCoefVoc {
            get {
                return ResourceManager.GetString("IDS_TemperatureCoefVoc", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_TemperatureSource {
            get {
                return ResourceManager.GetString("IDS_TemperatureSource", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Tennessee {
            get {
                return ResourceManager.GetString("IDS_Tennessee", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Texas {
            get {
                return ResourceManager.GetString("IDS_Texas", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Thailand {
            get {
                return ResourceManager.GetString("IDS_Thailand", cukG9oPBTXG);
            }
        }
        
        /// <summary>
        /// Three similarly named keys exist for the area-too-large message. Each is a separate
        /// entry, and removing one breaks only the callers that use that property.
        /// </summary>
        internal static string IDS_TheAreaOfTheLayoutSpecifiedIsLarger {
            get {
                return ResourceManager.GetString("IDS_TheAreaOfTheLayoutSpecifiedIsLarger", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_TheAreaOfTheLayoutYouHaveSpecifiedIsLarger {
            get {
                return ResourceManager.GetString("IDS_TheAreaOfTheLayoutYouHaveSpecifiedIsLarger", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_TheAreaOfTheNewModuleLayoutIsLargerThanTheRoofPlane {
            get {
                return ResourceManager.GetString("IDS_TheAreaOfTheNewModuleLayoutIsLargerThanTheRoofPlane", cukG9oPBTXG);
            }
        }
        
        /// <summary>
        /// This message likely receives the list of offending characters through formatting. Keep
        /// any placeholder in translations.
        /// </summary>
        internal static string IDS_TheClientNameContainsTheFollowingInvalidCharacters {
            get {
                return ResourceManager.GetString("IDS_TheClientNameContainsTheFollowingInvalidCharacters", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_TheDesignFileIsNotCompatibleWithThisVersionOfPvDesigner {
            get {
                return ResourceManager.GetString("IDS_TheDesignFileIsNotCompatibleWithThisVersionOfPvDesigner", cukG9oPBTXG);
            }
        }
        
        /// <summary>
        /// The stored-report message likely takes a file path at run time. A translation that drops
        /// its placeholder would hide the path from the user.
        /// </summary>
        internal static string IDS_TheExportedReportWasStoredAs {
            get {
                return ResourceManager.GetString("IDS_TheExportedReportWasStoredAs", cukG9oPBTXG);
            }
        }
    }
}
