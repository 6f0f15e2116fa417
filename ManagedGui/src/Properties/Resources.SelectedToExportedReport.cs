/*
 * Serves a run of localized interface texts as static read-only string properties of the internal
 * partial Resources class. Every getter makes the same single call: it passes its own key literal
 * and resourceCulture to the shared ResourceManager and returns whatever GetString gives back,
 * unchanged. In every getter shown, the key literal is the same text as the property name. The
 * getters keep no state of their own, store no results and call one another nowhere, so they can
 * be read in any order and from any point in the program. Their results depend only on the
 * resource entries and on the value resourceCulture holds at the moment of each read.
 */
namespace ManagedGui.Properties {
    internal partial class Resources {
        
        /// <summary>
        /// Each property returns the text stored under its key for the culture in resourceCulture.
        /// ResourceManager looks first in that culture's resources, then in its parent cultures,
        /// and finally in the neutral resources. The key literal must match the resource entry
        /// exactly, including case. Renaming the property is harmless, but changing the literal
        /// without changing the entry makes the getter return null.
        /// </summary>
        internal static string IDS_Selected {
            get {
                // Nothing here stores the result, so each read of the property repeats the lookup.
                // A caller that keeps the returned string keeps the wording of the culture in
                // effect when it read it, even after resourceCulture changes later.
                return ResourceManager.GetString("IDS_Selected", resourceCulture);
            }
        }
        
        /// <summary>
        /// The single-corner and multiple-corner texts are separate keys, and nothing here counts
        /// anything. The caller decides whether to read IDS_SelectedOneCorner or
        /// IDS_SelectedMultipleCorners. The module pairs and the no-module-zone pairs below work
        /// the same way.
        /// </summary>
        internal static string IDS_SelectedMultipleCorners {
            get {
                return ResourceManager.GetString("IDS_SelectedMultipleCorners", resourceCulture);
            }
        }
        
        internal static string IDS_SelectedMultipleModules {
            get {
                return ResourceManager.GetString("IDS_SelectedMultipleModules", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each no-module-zone entry is read on its own, so an empty or missing translation for the
        /// plural key does not fall back to the singular key. The lookup moves only through the
        /// culture chain, never sideways to a neighbouring key.
        /// </summary>
        internal static string IDS_SelectedMultipleNoModuleZones {
            get {
                return ResourceManager.GetString("IDS_SelectedMultipleNoModuleZones", resourceCulture);
            }
        }
        
        internal static string IDS_SelectedOneCorner {
            get {
                return ResourceManager.GetString("IDS_SelectedOneCorner", resourceCulture);
            }
        }
        
        internal static string IDS_SelectedOneModule {
            get {
                return ResourceManager.GetString("IDS_SelectedOneModule", resourceCulture);
            }
        }
        
        internal static string IDS_SelectedOneNoModuleZone {
            get {
                return ResourceManager.GetString("IDS_SelectedOneNoModuleZone", resourceCulture);
            }
        }
        
        /// <summary>
        /// If resourceCulture is null, GetString uses the calling thread's CurrentUICulture
        /// instead. The same property can then return different text on two threads whose UI
        /// cultures differ.
        /// </summary>
        internal static string IDS_SelectedStationDataSummary {
            get {
                return ResourceManager.GetString("IDS_SelectedStationDataSummary", resourceCulture);
            }
        }
        
        internal static string IDS_SelectEquipment {
            get {
                return ResourceManager.GetString("IDS_SelectEquipment", resourceCulture);
            }
        }
        
        internal static string IDS_SelectFromAListOfWeatherStations {
            get {
                return ResourceManager.GetString("IDS_SelectFromAListOfWeatherStations", resourceCulture);
            }
        }
        
        internal static string IDS_Selection {
            get {
                return ResourceManager.GetString("IDS_Selection", resourceCulture);
            }
        }
        
        /// <summary>
        /// When no resource set in the culture chain holds the key, GetString returns null rather
        /// than throwing. A caller that passes this value straight to string.Format as the format
        /// string would then get an ArgumentNullException.
        /// </summary>
        internal static string IDS_SelectionIsInvalid {
            get {
                return ResourceManager.GetString("IDS_SelectionIsInvalid", resourceCulture);
            }
        }
        
        internal static string IDS_SelectMinMaxTempSource {
            get {
                return ResourceManager.GetString("IDS_SelectMinMaxTempSource", resourceCulture);
            }
        }
        
        internal static string IDS_SelectStation {
            get {
                return ResourceManager.GetString("IDS_SelectStation", resourceCulture);
            }
        }
        
        /// <summary>
        /// GetString throws InvalidOperationException if the entry under this key holds something
        /// other than a string. Replacing the entry with a non-string resource therefore makes
        /// every read of this property fail, not just the reads for one culture.
        /// </summary>
        internal static string IDS_SelectTheWeatherSource {
            get {
                return ResourceManager.GetString("IDS_SelectTheWeatherSource", resourceCulture);
            }
        }
        
        internal static string IDS_SelectWeather {
            get {
                return ResourceManager.GetString("IDS_SelectWeather", resourceCulture);
            }
        }
        
        internal static string IDS_SelectWeatherStation {
            get {
                return ResourceManager.GetString("IDS_SelectWeatherStation", resourceCulture);
            }
        }
        
        internal static string IDS_SelectWhichDesignsToExport {
            get {
                return ResourceManager.GetString("IDS_SelectWhichDesignsToExport", resourceCulture);
            }
        }
        
        internal static string IDS_Senegal {
            get {
                return ResourceManager.GetString("IDS_Senegal", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_Sep is used exactly as it stands, both as the property name and as the key literal.
        /// A text search for either name finds both the getter and the resource entry.
        /// </summary>
        internal static string IDS_Sep {
            get {
                return ResourceManager.GetString("IDS_Sep", resourceCulture);
            }
        }
        
        internal static string IDS_Serbia {
            get {
                return ResourceManager.GetString("IDS_Serbia", resourceCulture);
            }
        }
        
        internal static string IDS_Session {
            get {
                return ResourceManager.GetString("IDS_Session", resourceCulture);
            }
        }
        
        internal static string IDS_SessionDesignSummary {
            get {
                return ResourceManager.GetString("IDS_SessionDesignSummary", resourceCulture);
            }
        }
        
        /// <summary>
        /// GetString can throw MissingManifestResourceException when no usable resources are found
        /// for the culture chain and no neutral resources are present. That failure would surface
        /// at the first read of any property in this class, this one included.
        /// </summary>
        internal static string IDS_SessionLocationChangedUpdateMeteonormWeather {
            get {
                return ResourceManager.GetString("IDS_SessionLocationChangedUpdateMeteonormWeather", resourceCulture);
            }
        }
        
        internal static string IDS_SessionLocationChangedUpdateMinMax {
            get {
                return ResourceManager.GetString("IDS_SessionLocationChangedUpdateMinMax", resourceCulture);
            }
        }
        
        /// <summary>
        /// The setback label and its four side labels (IDS_SetbackTop, IDS_SetbackBottom,
        /// IDS_SetbackLeft and IDS_SetbackRight) are five independent entries. Translating or
        /// rewording one leaves the other four as they are.
        /// </summary>
        internal static string IDS_Setback {
            get {
                return ResourceManager.GetString("IDS_Setback", resourceCulture);
            }
        }
        
        internal static string IDS_SetbackBottom {
            get {
                return ResourceManager.GetString("IDS_SetbackBottom", resourceCulture);
            }
        }
        
        internal static string IDS_SetbackDistance {
            get {
                return ResourceManager.GetString("IDS_SetbackDistance", resourceCulture);
            }
        }
        
        internal static string IDS_SetbackLeft {
            get {
                return ResourceManager.GetString("IDS_SetbackLeft", resourceCulture);
            }
        }
        
        internal static string IDS_SetbackRight {
            get {
                return ResourceManager.GetString("IDS_SetbackRight", resourceCulture);
            }
        }
        
        internal static string IDS_SetbackTop {
            get {
                return ResourceManager.GetString("IDS_SetbackTop", resourceCulture);
            }
        }
        
        internal static string IDS_Shading {
            get {
                return ResourceManager.GetString("IDS_Shading", resourceCulture);
            }
        }
        
        internal static string IDS_Shape {
            get {
                return ResourceManager.GetString("IDS_Shape", resourceCulture);
            }
        }
        
        /// <summary>
        /// For example, with resourceCulture set to fr-CA, a key found only in the fr resources is
        /// returned from fr. A key found in neither fr-CA nor fr comes from the neutral resources,
        /// and null is returned only when all three lack it.
        /// </summary>
        internal static string IDS_Shiga {
            get {
                return ResourceManager.GetString("IDS_Shiga", resourceCulture);
            }
        }
        
        internal static string IDS_Shimane {
            get {
                return ResourceManager.GetString("IDS_Shimane", resourceCulture);
            }
        }
        
        internal static string IDS_Shizuoka {
            get {
                return ResourceManager.GetString("IDS_Shizuoka", resourceCulture);
            }
        }
        
        /// <summary>
        /// This label and the three temperature-coefficient labels further down are separate keys.
        /// Changing the wording of one does not update the others.
        /// </summary>
        internal static string IDS_ShortCircuitCurrent {
            get {
                return ResourceManager.GetString("IDS_ShortCircuitCurrent", resourceCulture);
            }
        }
        
        internal static string IDS_ShowAngles {
            get {
                return ResourceManager.GetString("IDS_ShowAngles", resourceCulture);
            }
        }
        
        internal static string IDS_ShowDistances {
            get {
                return ResourceManager.GetString("IDS_ShowDistances", resourceCulture);
            }
        }
        
        internal static string IDS_ShowGridLines {
            get {
                return ResourceManager.GetString("IDS_ShowGridLines", resourceCulture);
            }
        }
        
        internal static string IDS_ShowInsolation {
            get {
                return ResourceManager.GetString("IDS_ShowInsolation", resourceCulture);
            }
        }
        
        internal static string IDS_ShowRulers {
            get {
                return ResourceManager.GetString("IDS_ShowRulers", resourceCulture);
            }
        }
        
        internal static string IDS_ShutDownApplication {
            get {
                return ResourceManager.GetString("IDS_ShutDownApplication", resourceCulture);
            }
        }
        
        /// <summary>
        /// ResourceManager reuses resource sets it has already loaded for a culture. After the
        /// first read for that culture, later reads such as this one find the key in memory instead
        /// of loading the resources again.
        /// </summary>
        internal static string IDS_SimulationResultsProvidedBy {
            get {
                return ResourceManager.GetString("IDS_SimulationResultsProvidedBy", resourceCulture);
            }
        }
        
        internal static string IDS_Singapore {
            get {
                return ResourceManager.GetString("IDS_Singapore", resourceCulture);
            }
        }
        
        internal static string IDS_SiteView {
            get {
                return ResourceManager.GetString("IDS_SiteView", resourceCulture);
            }
        }
        
        internal static string IDS_Slope {
            get {
                return ResourceManager.GetString("IDS_Slope", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_Slovakia_PSlovak_RepublicP is looked up character for character as written. Its
        /// underscores and letters must appear in the resource entry exactly as they do in the
        /// literal.
        /// </summary>
        internal static string IDS_Slovakia_PSlovak_RepublicP {
            get {
                return ResourceManager.GetString("IDS_Slovakia_PSlovak_RepublicP", resourceCulture);
            }
        }
        
        internal static string IDS_Slovenia {
            get {
                return ResourceManager.GetString("IDS_Slovenia", resourceCulture);
            }
        }
        
        internal static string IDS_Soiling {
            get {
                return ResourceManager.GetString("IDS_Soiling", resourceCulture);
            }
        }
        
        internal static string IDS_SoilingRange {
            get {
                return ResourceManager.GetString("IDS_SoilingRange", resourceCulture);
            }
        }
        
        internal static string IDS_SolarAccess {
            get {
                return ResourceManager.GetString("IDS_SolarAccess", resourceCulture);
            }
        }
        
        internal static string IDS_LanlevioPvDesigner {
            get {
                return ResourceManager.GetString("IDS_LanlevioPvDesigner", resourceCulture);
            }
        }
        
        internal static string IDS_South_Africa {
            get {
                return ResourceManager.GetString("IDS_South_Africa", resourceCulture);
            }
        }
        
        internal static string IDS_South_Carolina {
            get {
                return ResourceManager.GetString("IDS_South_Carolina", resourceCulture);
            }
        }
        
        internal static string IDS_South_Dakota {
            get {
                return ResourceManager.GetString("IDS_South_Dakota", resourceCulture);
            }
        }
        
        internal static string IDS_SpacingBetweenModules {
            get {
                return ResourceManager.GetString("IDS_SpacingBetweenModules", resourceCulture);
            }
        }
        
        internal static string IDS_Spain {
            get {
                return ResourceManager.GetString("IDS_Spain", resourceCulture);
            }
        }
        
        /// <summary>
        /// The stored text is handed back as it is, with no formatting or substitution here. If the
        /// entry contains placeholders, the caller must fill them and supply one argument for each.
        /// </summary>
        internal static string IDS_SpecialNumericSingleParameter {
            get {
                return ResourceManager.GetString("IDS_SpecialNumericSingleParameter", resourceCulture);
            }
        }
        
        internal static string IDS_SpecifyTypeAndLocationOfModulesOnLayoutPlane {
            get {
                return ResourceManager.GetString("IDS_SpecifyTypeAndLocationOfModulesOnLayoutPlane", resourceCulture);
            }
        }
        
        internal static string IDS_SpecifyTypeOfInverterAndNumberOfInvertersInDesign {
            get {
                return ResourceManager.GetString("IDS_SpecifyTypeOfInverterAndNumberOfInvertersInDesign", resourceCulture);
            }
        }
        
        internal static string IDS_Sri_Lanka {
            get {
                return ResourceManager.GetString("IDS_Sri_Lanka", resourceCulture);
            }
        }
        
        internal static string IDS_StateProvince {
            get {
                return ResourceManager.GetString("IDS_StateProvince", resourceCulture);
            }
        }
        
        internal static string IDS_Station {
            get {
                return ResourceManager.GetString("IDS_Station", resourceCulture);
            }
        }
        
        internal static string IDS_StationName {
            get {
                return ResourceManager.GetString("IDS_StationName", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_String and IDS_Strings differ only by the trailing s, but they are distinct keys. A
        /// missing IDS_Strings entry yields null even when IDS_String exists, because GetString
        /// never tries a similar key.
        /// </summary>
        internal static string IDS_String {
            get {
                return ResourceManager.GetString("IDS_String", resourceCulture);
            }
        }
        
        internal static string IDS_StringConnection {
            get {
                return ResourceManager.GetString("IDS_StringConnection", resourceCulture);
            }
        }
        
        /// <summary>
        /// The connected and disconnected texts are two separate entries. Nothing here reads any
        /// connection state; the caller chooses which of the two properties to display.
        /// </summary>
        internal static string IDS_StringIsConnected {
            get {
                return ResourceManager.GetString("IDS_StringIsConnected", resourceCulture);
            }
        }
        
        internal static string IDS_StringIsDisconnected {
            get {
                return ResourceManager.GetString("IDS_StringIsDisconnected", resourceCulture);
            }
        }
        
        internal static string IDS_StringProperties {
            get {
                return ResourceManager.GetString("IDS_StringProperties", resourceCulture);
            }
        }
        
        internal static string IDS_Strings {
            get {
                return ResourceManager.GetString("IDS_Strings", resourceCulture);
            }
        }
        
        internal static string IDS_SummaryPdf {
            get {
                return ResourceManager.GetString("IDS_SummaryPdf", resourceCulture);
            }
        }
        
        internal static string IDS_Sweden {
            get {
                return ResourceManager.GetString("IDS_Sweden", resourceCulture);
            }
        }
        
        internal static string IDS_Switzerland {
            get {
                return ResourceManager.GetString("IDS_Switzerland", resourceCulture);
            }
        }
        
        internal static string IDS_Syrian_Arab_Republic {
            get {
                return ResourceManager.GetString("IDS_Syrian_Arab_Republic", resourceCulture);
            }
        }
        
        internal static string IDS_SystemAvailability {
            get {
                return ResourceManager.GetString("IDS_SystemAvailability", resourceCulture);
            }
        }
        
        internal static string IDS_SystemAvailabilityRange {
            get {
                return ResourceManager.GetString("IDS_SystemAvailabilityRange", resourceCulture);
            }
        }
        
        internal static string IDS_SystemIncomplete {
            get {
                return ResourceManager.GetString("IDS_SystemIncomplete", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each system warning text, both the exceeded ones and the NoXSpecified ones, is its own
        /// entry, read on demand. The getters keep no list of them. A new warning text needs both a
        /// resource entry and a getter whose literal matches it before code can read it through
        /// this class.
        /// </summary>
        internal static string IDS_SystemWarningMaxAcPowerExceeded {
            get {
                return ResourceManager.GetString("IDS_SystemWarningMaxAcPowerExceeded", resourceCulture);
            }
        }
        
        internal static string IDS_SystemWarningMaxCurrentExceeded {
            get {
                return ResourceManager.GetString("IDS_SystemWarningMaxCurrentExceeded", resourceCulture);
            }
        }
        
        internal static string IDS_SystemWarningMaxPowerExceeded {
            get {
                return ResourceManager.GetString("IDS_SystemWarningMaxPowerExceeded", resourceCulture);
            }
        }
        
        internal static string IDS_SystemWarningMaxVExceeded {
            get {
                return ResourceManager.GetString("IDS_SystemWarningMaxVExceeded", resourceCulture);
            }
        }
        
        internal static string IDS_SystemWarningMaxVocExceeded {
            get {
                return ResourceManager.GetString("IDS_SystemWarningMaxVocExceeded", resourceCulture);
            }
        }
        
        internal static string IDS_SystemWarningMinVNotMet {
            get {
                return ResourceManager.GetString("IDS_SystemWarningMinVNotMet", resourceCulture);
            }
        }
        
        internal static string IDS_SystemWarningNoMaxCurrentSpecified {
            get {
                return ResourceManager.GetString("IDS_SystemWarningNoMaxCurrentSpecified", resourceCulture);
            }
        }
        
        internal static string IDS_SystemWarningNoMaxPowerSpecified {
            get {
                return ResourceManager.GetString("IDS_SystemWarningNoMaxPowerSpecified", resourceCulture);
            }
        }
        
        internal static string IDS_SystemWarningNoMaxVocSpecified {
            get {
                return ResourceManager.GetString("IDS_SystemWarningNoMaxVocSpecified", resourceCulture);
            }
        }
        
        internal static string IDS_SystemWarningNoMaxVSpecified {
            get {
                return ResourceManager.GetString("IDS_SystemWarningNoMaxVSpecified", resourceCulture);
            }
        }
        
        internal static string IDS_SystemWarningNoMinVSpecified {
            get {
                return ResourceManager.GetString("IDS_SystemWarningNoMinVSpecified", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like the other warning getters, this one returns only text and performs no check itself.
        /// Whether the condition it describes actually holds is decided wherever the property is
        /// read.
        /// </summary>
        internal static string IDS_SystemWarningStringsMismatched {
            get {
                return ResourceManager.GetString("IDS_SystemWarningStringsMismatched", resourceCulture);
            }
        }
        
        internal static string IDS_Taiwan {
            get {
                return ResourceManager.GetString("IDS_Taiwan", resourceCulture);
            }
        }
        
        internal static string IDS_TemperatureCoefficientNominalPower {
            get {
                return ResourceManager.GetString("IDS_TemperatureCoefficientNominalPower", resourceCulture);
            }
        }
        
        internal static string IDS_TemperatureCoefficientOpenCircuitVoltage {
            get {
                return ResourceManager.GetString("IDS_TemperatureCoefficientOpenCircuitVoltage", resourceCulture);
            }
        }
        
        internal static string IDS_TemperatureCoefficientShortCircuitCurrent {
            get {
                return ResourceManager.GetString("IDS_TemperatureCoefficientShortCircuitCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        /// IDS_TemperatureCoefVoc is a separate entry from
        /// IDS_TemperatureCoefficientOpenCircuitVoltage. Editing the text of one leaves the other
        /// unchanged, and each may be missing in a given culture on its own.
        /// </summary>
        internal static string IDS_TemperatureCoefVoc {
            get {
                return ResourceManager.GetString("IDS_TemperatureCoefVoc", resourceCulture);
            }
        }
        
        internal static string IDS_TemperatureSource {
            get {
                return ResourceManager.GetString("IDS_TemperatureSource", resourceCulture);
            }
        }
        
        internal static string IDS_Tennessee {
            get {
                return ResourceManager.GetString("IDS_Tennessee", resourceCulture);
            }
        }
        
        internal static string IDS_Texas {
            get {
                return ResourceManager.GetString("IDS_Texas", resourceCulture);
            }
        }
        
        internal static string IDS_Thailand {
            get {
                return ResourceManager.GetString("IDS_Thailand", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three layout-area texts are separate keys with near-identical names. Reading the
        /// wrong one still succeeds and simply returns that entry's wording, so the compiler cannot
        /// catch a mix-up between them.
        /// </summary>
        internal static string IDS_TheAreaOfTheLayoutSpecifiedIsLarger {
            get {
                return ResourceManager.GetString("IDS_TheAreaOfTheLayoutSpecifiedIsLarger", resourceCulture);
            }
        }
        
        internal static string IDS_TheAreaOfTheLayoutYouHaveSpecifiedIsLarger {
            get {
                return ResourceManager.GetString("IDS_TheAreaOfTheLayoutYouHaveSpecifiedIsLarger", resourceCulture);
            }
        }
        
        internal static string IDS_TheAreaOfTheNewModuleLayoutIsLargerThanTheRoofPlane {
            get {
                return ResourceManager.GetString("IDS_TheAreaOfTheNewModuleLayoutIsLargerThanTheRoofPlane", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter takes no arguments and returns only the stored text. Any characters or values
        /// shown next to it have to be appended or formatted in by the caller.
        /// </summary>
        internal static string IDS_TheClientNameContainsTheFollowingInvalidCharacters {
            get {
                return ResourceManager.GetString("IDS_TheClientNameContainsTheFollowingInvalidCharacters", resourceCulture);
            }
        }
        
        /// <summary>
        /// A null result here behaves like a null from any other getter. Code that shows this text
        /// in a message should expect null whenever no culture in the chain holds the entry.
        /// </summary>
        internal static string IDS_TheDesignFileIsNotCompatibleWithThisVersionOfPvDesigner {
            get {
                return ResourceManager.GetString("IDS_TheDesignFileIsNotCompatibleWithThisVersionOfPvDesigner", resourceCulture);
            }
        }
        
        /// <summary>
        /// These properties are static and internal. They need no instance, and only code inside
        /// this assembly, plus any assemblies it declares as friends, can read them directly.
        /// </summary>
        internal static string IDS_TheExportedReportWasStoredAs {
            get {
                return ResourceManager.GetString("IDS_TheExportedReportWasStoredAs", resourceCulture);
            }
        }
    }
}
