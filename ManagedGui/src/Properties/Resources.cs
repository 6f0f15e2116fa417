/*
 * Exposes localized user-interface text as static read-only properties on an internal partial
 * class, one property per resource key. Each getter passes a fixed key string and the shared
 * resourceCulture value to ResourceManager.GetString and returns whatever comes back, with no
 * formatting or checking. ResourceManager and resourceCulture are the only state the properties
 * share. The properties are independent of each other, so they can be read in any order. The keys
 * are plain string literals, so the compiler cannot tell whether an entry with that name exists.
 */
namespace ManagedGui.Properties {
    
    internal partial class Resources {

        /// <summary>
        /// Each property returns the text stored under a key identical to its own name. Renaming a
        /// property is safe only if the resource entry keeps the key string passed to GetString.
        /// </summary>
        internal static string IDS_EnterDestinationInformationAndCustomLogoForYourReport {
            // Nothing here is locked or stored, so reads from several threads each do their own
            // lookup, and the getter itself holds no state that they could disturb.
            get {
                // GetString falls back from the requested culture to its parents and then to the
                // neutral resources. It returns null, not an exception, when no set holds the key,
                // so callers showing this text should expect null.
                return ResourceManager.GetString("IDS_EnterDestinationInformationAndCustomLogoForYourReport", resourceCulture);
            }
        }

        /// <summary>
        /// Being static, the property needs no instance. Any code in the assembly reads it as
        /// Resources.IDS_EnterInformationAboutTheClient and gets the text for the culture in effect
        /// at that moment.
        /// </summary>
        internal static string IDS_EnterInformationAboutTheClient {
            // Each read calls GetString again. A caller that keeps the returned string avoids
            // repeated lookups, but the kept copy will not follow a later change of culture.
            get {
                // resourceCulture is read at call time. If it is null, GetString uses the calling
                // thread's current UI culture, so the same property can return different text on
                // two threads with different UI cultures.
                return ResourceManager.GetString("IDS_EnterInformationAboutTheClient", resourceCulture);
            }
        }

        internal static string IDS_EnterMinMaxTemps {
            get {
                return ResourceManager.GetString("IDS_EnterMinMaxTemps", resourceCulture);
            }
        }

        internal static string IDS_EnterPlaneOrientationAndDimensions {
            get {
                return ResourceManager.GetString("IDS_EnterPlaneOrientationAndDimensions", resourceCulture);
            }
        }

        internal static string IDS_EnterYourInformationCreatorOfThisReport {
            get {
                return ResourceManager.GetString("IDS_EnterYourInformationCreatorOfThisReport", resourceCulture);
            }
        }

        /// <summary>
        /// This key and IDS_Insolation further down are separate entries, so changing the wording
        /// of one never changes the other.
        /// </summary>
        internal static string IDS_EpwWeatherData {
            get {
                return ResourceManager.GetString("IDS_EpwWeatherData", resourceCulture);
            }
        }

        internal static string IDS_Equipment {
            get {
                return ResourceManager.GetString("IDS_Equipment", resourceCulture);
            }
        }

        internal static string IDS_EquipmentInformation {
            get {
                return ResourceManager.GetString("IDS_EquipmentInformation", resourceCulture);
            }
        }

        /// <summary>
        /// This key and its module counterpart are separate entries, so each download path's
        /// message can be translated on its own.
        /// </summary>
        internal static string IDS_EquipmentInverterDataDownloadWebError {
            get {
                return ResourceManager.GetString("IDS_EquipmentInverterDataDownloadWebError", resourceCulture);
            }
        }

        /// <summary>
        /// The inverter and module success messages are distinct keys, mirroring the two download
        /// error keys. Each of the four can be reworded on its own.
        /// </summary>
        internal static string IDS_EquipmentInverterDataWasSuccessfullyInstalled {
            get {
                return ResourceManager.GetString("IDS_EquipmentInverterDataWasSuccessfullyInstalled", resourceCulture);
            }
        }

        /// <summary>
        /// This key and IDS_InverterManufacturer are separate entries. They may share English text,
        /// yet each translation can still word them differently without touching the other.
        /// </summary>
        internal static string IDS_EquipmentManufacturer {
            get {
                return ResourceManager.GetString("IDS_EquipmentManufacturer", resourceCulture);
            }
        }

        internal static string IDS_EquipmentModuleDataDownloadWebError {
            get {
                return ResourceManager.GetString("IDS_EquipmentModuleDataDownloadWebError", resourceCulture);
            }
        }

        /// <summary>
        /// The getter returns the stored text as is. If the success message should name a count or
        /// file, the caller must add that, because no formatting happens here.
        /// </summary>
        internal static string IDS_EquipmentModuleDataWasSuccessfullyInstalled {
            get {
                return ResourceManager.GetString("IDS_EquipmentModuleDataWasSuccessfullyInstalled", resourceCulture);
            }
        }

        /// <summary>
        /// The key is spelled exactly as stored, with the extra "r". Correcting it here alone would
        /// break the lookup and return null.
        /// </summary>
        internal static string IDS_EquipmentrModel {
            get {
                // This key must stay identical to the resource entry's name, including its
                // spelling.
                return ResourceManager.GetString("IDS_EquipmentrModel", resourceCulture);
            }
        }

        /// <summary>
        /// IDS_Error and IDS_ErrorDetails are looked up separately. Any joining of a title with a
        /// detail text, and the order in which they appear, is left to the caller.
        /// </summary>
        internal static string IDS_Error {
            get {
                return ResourceManager.GetString("IDS_Error", resourceCulture);
            }
        }

        /// <summary>
        /// This message is for the case where a design exists but no weather data is loaded. It
        /// pairs with the weather source choices below.
        /// </summary>
        internal static string IDS_ErrorDesignPresentYetNoWeather {
            get {
                return ResourceManager.GetString("IDS_ErrorDesignPresentYetNoWeather", resourceCulture);
            }
        }

        internal static string IDS_ErrorDetails {
            get {
                return ResourceManager.GetString("IDS_ErrorDetails", resourceCulture);
            }
        }

        /// <summary>
        /// Exporting and viewing a CSV file have separate error keys, this one and
        /// IDS_ErrorViewingCSV. A shared message would need both entries changed.
        /// </summary>
        internal static string IDS_ErrorExportingCSV {
            get {
                return ResourceManager.GetString("IDS_ErrorExportingCSV", resourceCulture);
            }
        }

        internal static string IDS_ErrorImportingDesign {
            get {
                return ResourceManager.GetString("IDS_ErrorImportingDesign", resourceCulture);
            }
        }

        /// <summary>
        /// This text is shown when weather data cannot be set up. It tells the user to connect to
        /// the internet, so it fits only the web server source.
        /// </summary>
        internal static string IDS_ErrorInitializingWeatherDataPleaseConnectInternet {
            get {
                return ResourceManager.GetString("IDS_ErrorInitializingWeatherDataPleaseConnectInternet", resourceCulture);
            }
        }

        internal static string IDS_ErrorLaunchingWebBrowser {
            get {
                return ResourceManager.GetString("IDS_ErrorLaunchingWebBrowser", resourceCulture);
            }
        }

        internal static string IDS_ErrorLoadingDesign {
            get {
                return ResourceManager.GetString("IDS_ErrorLoadingDesign", resourceCulture);
            }
        }

        internal static string IDS_ErrorLoadingFile {
            get {
                return ResourceManager.GetString("IDS_ErrorLoadingFile", resourceCulture);
            }
        }

        internal static string IDS_ErrorLoadingSession {
            get {
                return ResourceManager.GetString("IDS_ErrorLoadingSession", resourceCulture);
            }
        }

        internal static string IDS_ErrorSavingFile {
            get {
                return ResourceManager.GetString("IDS_ErrorSavingFile", resourceCulture);
            }
        }

        internal static string IDS_ErrorViewingCSV {
            get {
                return ResourceManager.GetString("IDS_ErrorViewingCSV", resourceCulture);
            }
        }

        /// <summary>
        /// Country and region names are resource entries like any other text. A culture that lacks
        /// the entry falls back to a parent culture's value in the same way as the rest.
        /// </summary>
        internal static string IDS_Ethiopia {
            get {
                return ResourceManager.GetString("IDS_Ethiopia", resourceCulture);
            }
        }

        internal static string IDS_EuroEtaWeightedEfficiency {
            get {
                return ResourceManager.GetString("IDS_EuroEtaWeightedEfficiency", resourceCulture);
            }
        }

        /// <summary>
        /// IDS_Export and IDS_ExportDesignAs are separate keys. A translator can give a short
        /// button caption here and a longer title there without changing code.
        /// </summary>
        internal static string IDS_Export {
            get {
                return ResourceManager.GetString("IDS_Export", resourceCulture);
            }
        }

        internal static string IDS_ExportDesignAs {
            get {
                return ResourceManager.GetString("IDS_ExportDesignAs", resourceCulture);
            }
        }

        /// <summary>
        /// This and the other filter entries are likely passed to file dialogs. A file dialog
        /// filter must keep its pipe-separated description and pattern pairs in every translation,
        /// or the dialog throws.
        /// </summary>
        internal static string IDS_ExportDesignXmlFilter {
            // The filter string is returned without changes. No separators are added or checked
            // here, so a malformed translation only shows up where the string is used.
            get {
                return ResourceManager.GetString("IDS_ExportDesignXmlFilter", resourceCulture);
            }
        }

        internal static string IDS_ExportFailed {
            get {
                return ResourceManager.GetString("IDS_ExportFailed", resourceCulture);
            }
        }

        /// <summary>
        /// This filter text is a file dialog filter and must keep its pipe-separated layout when
        /// translated.
        /// </summary>
        internal static string IDS_ExportPdfReportFilter {
            get {
                return ResourceManager.GetString("IDS_ExportPdfReportFilter", resourceCulture);
            }
        }

        /// <summary>
        /// This filter text is a file dialog filter and must keep its pipe-separated layout when
        /// translated.
        /// </summary>
        internal static string IDS_ExportPdfReportLogoImageFilter {
            get {
                return ResourceManager.GetString("IDS_ExportPdfReportLogoImageFilter", resourceCulture);
            }
        }

        internal static string IDS_ExportPdfReportWizard {
            get {
                return ResourceManager.GetString("IDS_ExportPdfReportWizard", resourceCulture);
            }
        }

        /// <summary>
        /// This key, IDS_Export and IDS_ExportDesignAs are three independent lookups. Renaming the
        /// scenario export text touches only this entry.
        /// </summary>
        internal static string IDS_ExportScenario {
            get {
                return ResourceManager.GetString("IDS_ExportScenario", resourceCulture);
            }
        }

        /// <summary>
        /// IDS_ExportSuccessful and IDS_FileExportedSuccessfully are distinct keys. Editing one
        /// success message leaves the other as it was.
        /// </summary>
        internal static string IDS_ExportSuccessful {
            get {
                return ResourceManager.GetString("IDS_ExportSuccessful", resourceCulture);
            }
        }

        internal static string IDS_Factory {
            get {
                return ResourceManager.GetString("IDS_Factory", resourceCulture);
            }
        }

        /// <summary>
        /// This is shared text for features blocked in trial mode. Any gated feature can reuse this
        /// key rather than add its own.
        /// </summary>
        internal static string IDS_FeatureNotAvailInTrialMode {
            // The text is returned the same way whatever feature is blocked. Naming the feature
            // would need a new key or caller-side formatting.
            get {
                return ResourceManager.GetString("IDS_FeatureNotAvailInTrialMode", resourceCulture);
            }
        }

        /// <summary>
        /// The month abbreviation comes from the resource entries, not from the culture's date
        /// format data. It can therefore differ from what DateTime formatting shows for the same
        /// culture.
        /// </summary>
        internal static string IDS_Feb {
            get {
                return ResourceManager.GetString("IDS_Feb", resourceCulture);
            }
        }

        internal static string IDS_FeedInType {
            get {
                return ResourceManager.GetString("IDS_FeedInType", resourceCulture);
            }
        }

        /// <summary>
        /// The properties are listed in key order, which has no effect at runtime. A new key can go
        /// anywhere in the class as long as its literal matches the entry.
        /// </summary>
        internal static string IDS_Fiji {
            get {
                return ResourceManager.GetString("IDS_Fiji", resourceCulture);
            }
        }

        internal static string IDS_FileExportedSuccessfully {
            get {
                return ResourceManager.GetString("IDS_FileExportedSuccessfully", resourceCulture);
            }
        }

        internal static string IDS_FillPlaneArea {
            get {
                return ResourceManager.GetString("IDS_FillPlaneArea", resourceCulture);
            }
        }

        internal static string IDS_FindClosestWeatherStation {
            get {
                return ResourceManager.GetString("IDS_FindClosestWeatherStation", resourceCulture);
            }
        }

        internal static string IDS_Finish {
            get {
                return ResourceManager.GetString("IDS_Finish", resourceCulture);
            }
        }

        internal static string IDS_Finland {
            get {
                return ResourceManager.GetString("IDS_Finland", resourceCulture);
            }
        }

        internal static string IDS_Fixed {
            get {
                return ResourceManager.GetString("IDS_Fixed", resourceCulture);
            }
        }

        internal static string IDS_Florida {
            get {
                return ResourceManager.GetString("IDS_Florida", resourceCulture);
            }
        }

        /// <summary>
        /// A single-word fragment is returned on its own. Where it sits among other words is
        /// decided by the caller, and word order can differ between languages.
        /// </summary>
        internal static string IDS_For {
            get {
                return ResourceManager.GetString("IDS_For", resourceCulture);
            }
        }

        /// <summary>
        /// This text states a limit of four designs per session. If the limit enforced in code
        /// changes, this text must change with it in every language.
        /// </summary>
        internal static string IDS_ForEachSessionYouCanCreateUpToFourDesigns {
            // The number four appears only in the key name and its stored text. This getter does
            // not read or check any design count.
            get {
                return ResourceManager.GetString("IDS_ForEachSessionYouCanCreateUpToFourDesigns", resourceCulture);
            }
        }

        internal static string IDS_FrameMaterial {
            get {
                return ResourceManager.GetString("IDS_FrameMaterial", resourceCulture);
            }
        }

        internal static string IDS_France {
            get {
                return ResourceManager.GetString("IDS_France", resourceCulture);
            }
        }

        internal static string IDS_FreeTrial {
            get {
                return ResourceManager.GetString("IDS_FreeTrial", resourceCulture);
            }
        }

        /// <summary>
        /// The text is returned raw. If it holds format placeholders, the caller must fill them
        /// with string formatting, since GetString leaves them unchanged.
        /// </summary>
        internal static string IDS_FromTo {
            get {
                return ResourceManager.GetString("IDS_FromTo", resourceCulture);
            }
        }

        /// <summary>
        /// Prefecture names such as this, IDS_Fukuoka and IDS_Fukushima are ordinary keys. Adding a
        /// region means adding both a property here and a matching resource entry.
        /// </summary>
        internal static string IDS_Fukui {
            get {
                return ResourceManager.GetString("IDS_Fukui", resourceCulture);
            }
        }

        internal static string IDS_Fukuoka {
            get {
                return ResourceManager.GetString("IDS_Fukuoka", resourceCulture);
            }
        }

        internal static string IDS_Fukushima {
            get {
                return ResourceManager.GetString("IDS_Fukushima", resourceCulture);
            }
        }

        internal static string IDS_GeneralProperties {
            get {
                return ResourceManager.GetString("IDS_GeneralProperties", resourceCulture);
            }
        }

        internal static string IDS_GeneratingReport {
            get {
                return ResourceManager.GetString("IDS_GeneratingReport", resourceCulture);
            }
        }

        /// <summary>
        /// One key serves every use of this word, so a translation has a single value. If two
        /// meanings need different wording, a second key is required.
        /// </summary>
        internal static string IDS_Georgia {
            get {
                return ResourceManager.GetString("IDS_Georgia", resourceCulture);
            }
        }

        internal static string IDS_Germany {
            get {
                return ResourceManager.GetString("IDS_Germany", resourceCulture);
            }
        }

        /// <summary>
        /// This and the next two keys name the three weather data sources: DVD, hard disk and web
        /// server.
        /// </summary>
        internal static string IDS_GetWeatherDataFromDvd {
            get {
                return ResourceManager.GetString("IDS_GetWeatherDataFromDvd", resourceCulture);
            }
        }

        internal static string IDS_GetWeatherDataFromHardDisk {
            get {
                return ResourceManager.GetString("IDS_GetWeatherDataFromHardDisk", resourceCulture);
            }
        }

        internal static string IDS_GetWeatherDataFromWebServer {
            get {
                return ResourceManager.GetString("IDS_GetWeatherDataFromWebServer", resourceCulture);
            }
        }

        internal static string IDS_Ghana {
            get {
                return ResourceManager.GetString("IDS_Ghana", resourceCulture);
            }
        }

        internal static string IDS_Gifu {
            get {
                return ResourceManager.GetString("IDS_Gifu", resourceCulture);
            }
        }

        internal static string IDS_Greece {
            get {
                return ResourceManager.GetString("IDS_Greece", resourceCulture);
            }
        }

        /// <summary>
        /// The abbreviation is fixed text from the resources, not taken from the system time zone.
        /// It stays the same whatever offset the machine uses.
        /// </summary>
        internal static string IDS_GreenwichMeanTimeAbbreviation {
            get {
                return ResourceManager.GetString("IDS_GreenwichMeanTimeAbbreviation", resourceCulture);
            }
        }

        /// <summary>
        /// Only the label is looked up. No frequency value or unit is computed here, so any number
        /// shown beside it comes from elsewhere.
        /// </summary>
        internal static string IDS_GridFrequency {
            get {
                return ResourceManager.GetString("IDS_GridFrequency", resourceCulture);
            }
        }

        /// <summary>
        /// The label is returned alone. The voltage limits shown with it are not part of this
        /// resource and are not read by this getter.
        /// </summary>
        internal static string IDS_GridVoltageRange {
            get {
                return ResourceManager.GetString("IDS_GridVoltageRange", resourceCulture);
            }
        }

        internal static string IDS_Guam {
            get {
                return ResourceManager.GetString("IDS_Guam", resourceCulture);
            }
        }

        internal static string IDS_Guatemala {
            get {
                return ResourceManager.GetString("IDS_Guatemala", resourceCulture);
            }
        }

        internal static string IDS_Gunma {
            get {
                return ResourceManager.GetString("IDS_Gunma", resourceCulture);
            }
        }

        internal static string IDS_Hawaii {
            get {
                return ResourceManager.GetString("IDS_Hawaii", resourceCulture);
            }
        }

        /// <summary>
        /// Height and the spacing labels below carry no unit. If a unit belongs in the text, it
        /// must be in the stored entry or added by the caller.
        /// </summary>
        internal static string IDS_Height {
            get {
                return ResourceManager.GetString("IDS_Height", resourceCulture);
            }
        }

        internal static string IDS_Hiroshima {
            get {
                return ResourceManager.GetString("IDS_Hiroshima", resourceCulture);
            }
        }

        internal static string IDS_Hokkaido {
            get {
                return ResourceManager.GetString("IDS_Hokkaido", resourceCulture);
            }
        }

        internal static string IDS_Honduras {
            get {
                return ResourceManager.GetString("IDS_Honduras", resourceCulture);
            }
        }

        internal static string IDS_Horizontal {
            get {
                return ResourceManager.GetString("IDS_Horizontal", resourceCulture);
            }
        }

        internal static string IDS_HorizontalAlignment {
            get {
                return ResourceManager.GetString("IDS_HorizontalAlignment", resourceCulture);
            }
        }

        internal static string IDS_HorizontalSpacing {
            get {
                return ResourceManager.GetString("IDS_HorizontalSpacing", resourceCulture);
            }
        }

        /// <summary>
        /// IDS_Hourly and IDS_HourlyAcOutPut are unrelated lookups. The shorter key is not a prefix
        /// search, so the first never returns the second's text.
        /// </summary>
        internal static string IDS_Hourly {
            get {
                return ResourceManager.GetString("IDS_Hourly", resourceCulture);
            }
        }

        /// <summary>
        /// The key's casing, including "OutPut", must match the entry exactly, because GetString
        /// compares keys case-sensitively unless IgnoreCase is set on the manager.
        /// </summary>
        internal static string IDS_HourlyAcOutPut {
            get {
                return ResourceManager.GetString("IDS_HourlyAcOutPut", resourceCulture);
            }
        }

        internal static string IDS_Hungary {
            get {
                return ResourceManager.GetString("IDS_Hungary", resourceCulture);
            }
        }

        internal static string IDS_Hyogo {
            get {
                return ResourceManager.GetString("IDS_Hyogo", resourceCulture);
            }
        }

        /// <summary>
        /// The consent caption is returned like any other text. This getter records nothing about
        /// whether the user agreed.
        /// </summary>
        internal static string IDS_IAgree {
            get {
                return ResourceManager.GetString("IDS_IAgree", resourceCulture);
            }
        }

        internal static string IDS_Ibaraki {
            get {
                return ResourceManager.GetString("IDS_Ibaraki", resourceCulture);
            }
        }

        internal static string IDS_Iceland {
            get {
                return ResourceManager.GetString("IDS_Iceland", resourceCulture);
            }
        }

        internal static string IDS_Idaho {
            get {
                return ResourceManager.GetString("IDS_Idaho", resourceCulture);
            }
        }

        internal static string IDS_Illinois {
            get {
                return ResourceManager.GetString("IDS_Illinois", resourceCulture);
            }
        }

        internal static string IDS_India {
            get {
                return ResourceManager.GetString("IDS_India", resourceCulture);
            }
        }

        internal static string IDS_Indiana {
            get {
                return ResourceManager.GetString("IDS_Indiana", resourceCulture);
            }
        }

        /// <summary>
        /// This notice goes with the DVD weather data source.
        /// </summary>
        internal static string IDS_InsertWeatherDataDvdNotice {
            get {
                return ResourceManager.GetString("IDS_InsertWeatherDataDvdNotice", resourceCulture);
            }
        }

        /// <summary>
        /// Keys are resolved only when the property is read. A missing entry therefore goes
        /// unnoticed until this getter first runs.
        /// </summary>
        internal static string IDS_Insolation {
            get {
                return ResourceManager.GetString("IDS_Insolation", resourceCulture);
            }
        }

        internal static string IDS_InstallSuccessful {
            get {
                return ResourceManager.GetString("IDS_InstallSuccessful", resourceCulture);
            }
        }

        /// <summary>
        /// Import failures have two messages. This one is for a file that is not a valid design;
        /// the general import error is separate.
        /// </summary>
        internal static string IDS_InvalidDesignFileCannotImportFile {
            get {
                return ResourceManager.GetString("IDS_InvalidDesignFileCannotImportFile", resourceCulture);
            }
        }

        /// <summary>
        /// IDS_Inverter, IDS_InverterAndTransformer and the other inverter keys share a prefix only
        /// by name. Each is its own entry with its own translations.
        /// </summary>
        internal static string IDS_Inverter {
            get {
                return ResourceManager.GetString("IDS_Inverter", resourceCulture);
            }
        }

        internal static string IDS_InverterAndTransformer {
            get {
                return ResourceManager.GetString("IDS_InverterAndTransformer", resourceCulture);
            }
        }

        internal static string IDS_InverterDefinition {
            get {
                return ResourceManager.GetString("IDS_InverterDefinition", resourceCulture);
            }
        }

        /// <summary>
        /// The label is returned as stored. If an index number belongs in it, the caller must
        /// insert it, because this getter passes no arguments to GetString.
        /// </summary>
        internal static string IDS_InverterIndexLabel {
            get {
                return ResourceManager.GetString("IDS_InverterIndexLabel", resourceCulture);
            }
        }

        internal static string IDS_InverterLimitChecks {
            get {
                return ResourceManager.GetString("IDS_InverterLimitChecks", resourceCulture);
            }
        }

        internal static string IDS_InverterManufacturer {
            get {
                return ResourceManager.GetString("IDS_InverterManufacturer", resourceCulture);
            }
        }

        internal static string IDS_InverterModel {
            get {
                return ResourceManager.GetString("IDS_InverterModel", resourceCulture);
            }
        }

        /// <summary>
        /// This entry and its Kwh variant are kept as separate keys. Choosing between them is the
        /// caller's job, and neither is picked automatically.
        /// </summary>
        internal static string IDS_InverterNameStringInTreeView {
            get {
                return ResourceManager.GetString("IDS_InverterNameStringInTreeView", resourceCulture);
            }
        }

        /// <summary>
        /// Only the key differs from IDS_InverterNameStringInTreeView. The lookup is the same, so
        /// both entries must exist in each culture that should show its own text.
        /// </summary>
        internal static string IDS_InverterNameStringInTreeViewKwh {
            get {
                return ResourceManager.GetString("IDS_InverterNameStringInTreeViewKwh", resourceCulture);
            }
        }

        /// <summary>
        /// The properties end here. Any further key needs both a property with the same name and a
        /// resource entry whose name matches the literal passed to GetString.
        /// </summary>
        internal static string IDS_InverterProperties {
            get {
                return ResourceManager.GetString("IDS_InverterProperties", resourceCulture);
            }
        }
    }
}
