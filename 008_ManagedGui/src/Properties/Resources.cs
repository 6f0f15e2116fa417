namespace ManagedGui.Properties {
    
    internal partial class Resources {

        /// <summary>
        /// Each property returns the text stored under a key identical to its own name. Renaming a
        /// property is safe only if the resource entry keeps the key string passed to GetString.
        /// </summary>
        internal static string IDS_EnterDestinationInformationAndCustomLogoForYourReport {
            get {
                // GetString falls back from the requested culture to its parents and then to the
                // neutral resources. It returns null, not an exception, when no set holds the key,
                // so callers showing this text should expect null.
                return ResourceManager.GetString("IDS_EnterDestinationInformationAndCustomLogoForYourReport", cukG9oPBTXG);
            }
        }

        internal static string IDS_EnterInformationAboutTheClient {
            get {
                return ResourceManager.GetString("IDS_EnterInformationAboutTheClient", cukG9oPBTXG);
            }
        }

        internal static string IDS_EnterMinMaxTemps {
            get {
                return ResourceManager.GetString("IDS_EnterMinMaxTemps", cukG9oPBTXG);
            }
        }

        internal static string IDS_EnterPlaneOrientationAndDimensions {
            get {
                return ResourceManager.GetString("IDS_EnterPlaneOrientationAndDimensions", cukG9oPBTXG);
            }
        }

        internal static string IDS_EnterYourInformationCreatorOfThisReport {
            get {
                return ResourceManager.GetString("IDS_EnterYourInformationCreatorOfThisReport", cukG9oPBTXG);
            }
        }

        internal static string IDS_EpwWeatherData {
            get {
                return ResourceManager.GetString("IDS_EpwWeatherData", cukG9oPBTXG);
            }
        }

        internal static string IDS_Equipment {
            get {
                return ResourceManager.GetString("IDS_Equipment", cukG9oPBTXG);
            }
        }

        internal static string IDS_EquipmentInformation {
            get {
                return ResourceManager.GetString("IDS_EquipmentInformation", cukG9oPBTXG);
            }
        }

        /// <summary>
        /// This key and its module counterpart are separate entries, so each download path's
        /// message can be translated on its own.
        /// </summary>
        internal static string IDS_EquipmentInverterDataDownloadWebError {
            get {
                return ResourceManager.GetString("IDS_EquipmentInverterDataDownloadWebError", cukG9oPBTXG);
            }
        }

        internal static string IDS_EquipmentInverterDataWasSuccessfullyInstalled {
            get {
                return ResourceManager.GetString("IDS_EquipmentInverterDataWasSuccessfullyInstalled", cukG9oPBTXG);
            }
        }

        internal static string IDS_EquipmentManufacturer {
            get {
                return ResourceManager.GetString("IDS_EquipmentManufacturer", cukG9oPBTXG);
            }
        }

        internal static string IDS_EquipmentModuleDataDownloadWebError {
            get {
                return ResourceManager.GetString("IDS_EquipmentModuleDataDownloadWebError", cukG9oPBTXG);
            }
        }

        internal static string IDS_EquipmentModuleDataWasSuccessfullyInstalled {
            get {
                return ResourceManager.GetString("IDS_EquipmentModuleDataWasSuccessfullyInstalled", cukG9oPBTXG);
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
                return ResourceManager.GetString("IDS_EquipmentrModel", cukG9oPBTXG);
            }
        }

        internal static string IDS_Error {
            get {
                return ResourceManager.GetString("IDS_Error", cukG9oPBTXG);
            }
        }

        /// <summary>
        /// This message is for the case where a design exists but no weather data is loaded. It
        /// pairs with the weather source choices below.
        /// </summary>
        internal static string IDS_ErrorDesignPresentYetNoWeather {
            get {
                return ResourceManager.GetString("IDS_ErrorDesignPresentYetNoWeather", cukG9oPBTXG);
            }
        }

        internal static string IDS_ErrorDetails {
            get {
                return ResourceManager.GetString("IDS_ErrorDetails", cukG9oPBTXG);
            }
        }

        internal static string IDS_ErrorExportingCSV {
            get {
                return ResourceManager.GetString("IDS_ErrorExportingCSV", cukG9oPBTXG);
            }
        }

        internal static string IDS_ErrorImportingDesign {
            get {
                return ResourceManager.GetString("IDS_ErrorImportingDesign", cukG9oPBTXG);
            }
        }

        /// <summary>
        /// This text is shown when weather data cannot be set up. It tells the user to connect to
        /// the internet, so it fits only the web server source.
        /// </summary>
        internal static string IDS_ErrorInitializingWeatherDataPleaseConnectInternet {
            get {
                return ResourceManager.GetString("IDS_ErrorInitializingWeatherDataPleaseConnectInternet", cukG9oPBTXG);
            }
        }

        internal static string IDS_ErrorLaunchingWebBrowser {
            get {
                return ResourceManager.GetString("IDS_ErrorLaunchingWebBrowser", cukG9oPBTXG);
            }
        }

        internal static string IDS_ErrorLoadingDesign {
            get {
                return ResourceManager.GetString("IDS_ErrorLoadingDesign", cukG9oPBTXG);
            }
        }

        internal static string IDS_ErrorLoadingFile {
            get {
                return ResourceManager.GetString("IDS_ErrorLoadingFile", cukG9oPBTXG);
            }
        }

        internal static string IDS_ErrorLoadingSession {
            get {
                return ResourceManager.GetString("IDS_ErrorLoadingSession", cukG9oPBTXG);
            }
        }

        internal static string IDS_ErrorSavingFile {
            get {
                return ResourceManager.GetString("IDS_ErrorSavingFile", cukG9oPBTXG);
            }
        }

        internal static string IDS_ErrorViewingCSV {
            get {
                return ResourceManager.GetString("IDS_ErrorViewingCSV", cukG9oPBTXG);
            }
        }

        internal static string IDS_Ethiopia {
            get {
                return ResourceManager.GetString("IDS_Ethiopia", cukG9oPBTXG);
            }
        }

        internal static string IDS_EuroEtaWeightedEfficiency {
            get {
                return ResourceManager.GetString("IDS_EuroEtaWeightedEfficiency", cukG9oPBTXG);
            }
        }

        internal static string IDS_Export {
            get {
                return ResourceManager.GetString("IDS_Export", cukG9oPBTXG);
            }
        }

        internal static string IDS_ExportDesignAs {
            get {
                return ResourceManager.GetString("IDS_ExportDesignAs", cukG9oPBTXG);
            }
        }

        /// <summary>
        /// This and the other filter entries are likely passed to file dialogs. A file dialog
        /// filter must keep its pipe-separated description and pattern pairs in every translation,
        /// or the dialog throws.
        /// </summary>
        internal static string IDS_ExportDesignXmlFilter {
            get {
                return ResourceManager.GetString("IDS_ExportDesignXmlFilter", cukG9oPBTXG);
            }
        }

        internal static string IDS_ExportFailed {
            get {
                return ResourceManager.GetString("IDS_ExportFailed", cukG9oPBTXG);
            }
        }

        /// <summary>
        /// This filter text is a file dialog filter and must keep its pipe-separated layout when
        /// translated.
        /// </summary>
        internal static string IDS_ExportPdfReportFilter {
            get {
                return ResourceManager.GetString("IDS_ExportPdfReportFilter", cukG9oPBTXG);
            }
        }

        /// <summary>
        /// This filter text is a file dialog filter and must keep its pipe-separated layout when
        /// translated.
        /// </summary>
        internal static string IDS_ExportPdfReportLogoImageFilter {
            get {
                return ResourceManager.GetString("IDS_ExportPdfReportLogoImageFilter", cukG9oPBTXG);
            }
        }

        internal static string IDS_ExportPdfReportWizard {
            get {
                return ResourceManager.GetString("IDS_ExportPdfReportWizard", cukG9oPBTXG);
            }
        }

        internal static string IDS_ExportScenario {
            get {
                return ResourceManager.GetString("IDS_ExportScenario", cukG9oPBTXG);
            }
        }

        internal static string IDS_ExportSuccessful {
            get {
                return ResourceManager.GetString("IDS_ExportSuccessful", cukG9oPBTXG);
            }
        }

        internal static string IDS_Factory {
            get {
                return ResourceManager.GetString("IDS_Factory", cukG9oPBTXG);
            }
        }

        /// <summary>
        /// This is shared text for features blocked in trial mode. Any gated feature can reuse this
        /// key rather than add its own.
        /// </summary>
        internal static string IDS_FeatureNotAvailInTrialMode {
            get {
                return ResourceManager.GetString("IDS_FeatureNotAvailInTrialMode", cukG9oPBTXG);
            }
        }

        internal static string IDS_Feb {
            get {
                return ResourceManager.GetString("IDS_Feb", cukG9oPBTXG);
            }
        }

        internal static string IDS_FeedInType {
            get {
                return ResourceManager.GetString("IDS_FeedInType", cukG9oPBTXG);
            }
        }

        internal static string IDS_Fiji {
            get {
                return ResourceManager.GetString("IDS_Fiji", cukG9oPBTXG);
            }
        }

        internal static string IDS_FileExportedSuccessfully {
            get {
                return ResourceManager.GetString("IDS_FileExportedSuccessfully", cukG9oPBTXG);
            }
        }

        internal static string IDS_FillPlaneArea {
            get {
                return ResourceManager.GetString("IDS_FillPlaneArea", cukG9oPBTXG);
            }
        }

        internal static string IDS_FindClosestWeatherStation {
            get {
                return ResourceManager.GetString("IDS_FindClosestWeatherStation", cukG9oPBTXG);
            }
        }

        internal static string IDS_Finish {
            get {
                return ResourceManager.GetString("IDS_Finish", cukG9oPBTXG);
            }
        }

        internal static string IDS_Finland {
            get {
                return ResourceManager.GetString("IDS_Finland", cukG9oPBTXG);
            }
        }

        internal static string IDS_Fixed {
            get {
                return ResourceManager.GetString("IDS_Fixed", cukG9oPBTXG);
            }
        }

        internal static string IDS_Florida {
            get {
                return ResourceManager.GetString("IDS_Florida", cukG9oPBTXG);
            }
        }

        internal static string IDS_For {
            get {
                return ResourceManager.GetString("IDS_For", cukG9oPBTXG);
            }
        }

        /// <summary>
        /// This text states a limit of four designs per session. If the limit enforced in code
        /// changes, this text must change with it in every language.
        /// </summary>
        internal static string IDS_ForEachSessionYouCanCreateUpToFourDesigns {
            get {
                return ResourceManager.GetString("IDS_ForEachSessionYouCanCreateUpToFourDesigns", cukG9oPBTXG);
            }
        }

        internal static string IDS_FrameMaterial {
            get {
                return ResourceManager.GetString("IDS_FrameMaterial", cukG9oPBTXG);
            }
        }

        internal static string IDS_France {
            get {
                return ResourceManager.GetString("IDS_France", cukG9oPBTXG);
            }
        }

        internal static string IDS_FreeTrial {
            get {
                return ResourceManager.GetString("IDS_FreeTrial", cukG9oPBTXG);
            }
        }

        internal static string IDS_FromTo {
            get {
                return ResourceManager.GetString("IDS_FromTo", cukG9oPBTXG);
            }
        }

        internal static string IDS_Fukui {
            get {
                return ResourceManager.GetString("IDS_Fukui", cukG9oPBTXG);
            }
        }

        internal static string IDS_Fukuoka {
            get {
                return ResourceManager.GetString("IDS_Fukuoka", cukG9oPBTXG);
            }
        }

        internal static string IDS_Fukushima {
            get {
                return ResourceManager.GetString("IDS_Fukushima", cukG9oPBTXG);
            }
        }

        internal static string IDS_GeneralProperties {
            get {
                return ResourceManager.GetString("IDS_GeneralProperties", cukG9oPBTXG);
            }
        }

        internal static string IDS_GeneratingReport {
            get {
                return ResourceManager.GetString("IDS_GeneratingReport", cukG9oPBTXG);
            }
        }

        internal static string IDS_Georgia {
            get {
                return ResourceManager.GetString("IDS_Georgia", cukG9oPBTXG);
            }
        }

        internal static string IDS_Germany {
            get {
                return ResourceManager.GetString("IDS_Germany", cukG9oPBTXG);
            }
        }

        /// <summary>
        /// This and the next two keys name the three weather data sources: DVD, hard disk and web
        /// server.
        /// </summary>
        internal static string IDS_GetWeatherDataFromDvd {
            get {
                return ResourceManager.GetString("IDS_GetWeatherDataFromDvd", cukG9oPBTXG);
            }
        }

        internal static string IDS_GetWeatherDataFromHardDisk {
            get {
                return ResourceManager.GetString("IDS_GetWeatherDataFromHardDisk", cukG9oPBTXG);
            }
        }

        internal static string IDS_GetWeatherDataFromWebServer {
            get {
                return ResourceManager.GetString("IDS_GetWeatherDataFromWebServer", cukG9oPBTXG);
            }
        }

        internal static string IDS_Ghana {
            get {
                return ResourceManager.GetString("IDS_Ghana", cukG9oPBTXG);
            }
        }

        internal static string IDS_Gifu {
            get {
                return ResourceManager.GetString("IDS_Gifu", cukG9oPBTXG);
            }
        }

        internal static string IDS_Greece {
            get {
                return ResourceManager.GetString("IDS_Greece", cukG9oPBTXG);
            }
        }

        internal static string IDS_GreenwichMeanTimeAbbreviation {
            get {
                return ResourceManager.GetString("IDS_GreenwichMeanTimeAbbreviation", cukG9oPBTXG);
            }
        }

        internal static string IDS_GridFrequency {
            get {
                return ResourceManager.GetString("IDS_GridFrequency", cukG9oPBTXG);
            }
        }

        internal static string IDS_GridVoltageRange {
            get {
                return ResourceManager.GetString("IDS_GridVoltageRange", cukG9oPBTXG);
            }
        }

        internal static string IDS_Guam {
            get {
                return ResourceManager.GetString("IDS_Guam", cukG9oPBTXG);
            }
        }

        internal static string IDS_Guatemala {
            get {
                return ResourceManager.GetString("IDS_Guatemala", cukG9oPBTXG);
            }
        }

        internal static string IDS_Gunma {
            get {
                return ResourceManager.GetString("IDS_Gunma", cukG9oPBTXG);
            }
        }

        internal static string IDS_Hawaii {
            get {
                return ResourceManager.GetString("IDS_Hawaii", cukG9oPBTXG);
            }
        }

        internal static string IDS_Height {
            get {
                return ResourceManager.GetString("IDS_Height", cukG9oPBTXG);
            }
        }

        internal static string IDS_Hiroshima {
            get {
                return ResourceManager.GetString("IDS_Hiroshima", cukG9oPBTXG);
            }
        }

        internal static string IDS_Hokkaido {
            get {
                return ResourceManager.GetString("IDS_Hokkaido", cukG9oPBTXG);
            }
        }

        internal static string IDS_Honduras {
            get {
                return ResourceManager.GetString("IDS_Honduras", cukG9oPBTXG);
            }
        }

        internal static string IDS_Horizontal {
            get {
                return ResourceManager.GetString("IDS_Horizontal", cukG9oPBTXG);
            }
        }

        internal static string IDS_HorizontalAlignment {
            get {
                return ResourceManager.GetString("IDS_HorizontalAlignment", cukG9oPBTXG);
            }
        }

        internal static string IDS_HorizontalSpacing {
            get {
                return ResourceManager.GetString("IDS_HorizontalSpacing", cukG9oPBTXG);
            }
        }

        internal static string IDS_Hourly {
            get {
                return ResourceManager.GetString("IDS_Hourly", cukG9oPBTXG);
            }
        }

        internal static string IDS_HourlyAcOutPut {
            get {
                return ResourceManager.GetString("IDS_HourlyAcOutPut", cukG9oPBTXG);
            }
        }

        internal static string IDS_Hungary {
            get {
                return ResourceManager.GetString("IDS_Hungary", cukG9oPBTXG);
            }
        }

        internal static string IDS_Hyogo {
            get {
                return ResourceManager.GetString("IDS_Hyogo", cukG9oPBTXG);
            }
        }

        internal static string IDS_IAgree {
            get {
                return ResourceManager.GetString("IDS_IAgree", cukG9oPBTXG);
            }
        }

        internal static string IDS_Ibaraki {
            get {
                return ResourceManager.GetString("IDS_Ibaraki", cukG9oPBTXG);
            }
        }

        internal static string IDS_Iceland {
            get {
                return ResourceManager.GetString("IDS_Iceland", cukG9oPBTXG);
            }
        }

        internal static string IDS_Idaho {
            get {
                return ResourceManager.GetString("IDS_Idaho", cukG9oPBTXG);
            }
        }

        internal static string IDS_Illinois {
            get {
                return ResourceManager.GetString("IDS_Illinois", cukG9oPBTXG);
            }
        }

        internal static string IDS_India {
            get {
                return ResourceManager.GetString("IDS_India", cukG9oPBTXG);
            }
        }

        internal static string IDS_Indiana {
            get {
                return ResourceManager.GetString("IDS_Indiana", cukG9oPBTXG);
            }
        }

        /// <summary>
        /// This notice goes with the DVD weather data source.
        /// </summary>
        internal static string IDS_InsertWeatherDataDvdNotice {
            get {
                return ResourceManager.GetString("IDS_InsertWeatherDataDvdNotice", cukG9oPBTXG);
            }
        }

        internal static string IDS_Insolation {
            get {
                return ResourceManager.GetString("IDS_Insolation", cukG9oPBTXG);
            }
        }

        internal static string IDS_InstallSuccessful {
            get {
                return ResourceManager.GetString("IDS_InstallSuccessful", cukG9oPBTXG);
            }
        }

        /// <summary>
        /// Import failures have two messages. This one is for a file that is not a valid design;
        /// the general import error is separate.
        /// </summary>
        internal static string IDS_InvalidDesignFileCannotImportFile {
            get {
                return ResourceManager.GetString("IDS_InvalidDesignFileCannotImportFile", cukG9oPBTXG);
            }
        }

        internal static string IDS_Inverter {
            get {
                return ResourceManager.GetString("IDS_Inverter", cukG9oPBTXG);
            }
        }

        internal static string IDS_InverterAndTransformer {
            get {
                return ResourceManager.GetString("IDS_InverterAndTransformer", cukG9oPBTXG);
            }
        }

        internal static string IDS_InverterDefinition {
            get {
                return ResourceManager.GetString("IDS_InverterDefinition", cukG9oPBTXG);
            }
        }

        internal static string IDS_InverterIndexLabel {
            get {
                return ResourceManager.GetString("IDS_InverterIndexLabel", cukG9oPBTXG);
            }
        }

        internal static string IDS_InverterLimitChecks {
            get {
                return ResourceManager.GetString("IDS_InverterLimitChecks", cukG9oPBTXG);
            }
        }

        internal static string IDS_InverterManufacturer {
            get {
                return ResourceManager.GetString("IDS_InverterManufacturer", cukG9oPBTXG);
            }
        }

        internal static string IDS_InverterModel {
            get {
                return ResourceManager.GetString("IDS_InverterModel", cukG9oPBTXG);
            }
        }

        /// <summary>
        /// This entry and its Kwh variant are kept as separate keys. Choosing between them is the
        /// caller's job, and neither is picked automatically.
        /// </summary>
        internal static string IDS_InverterNameStringInTreeView {
            get {
                return ResourceManager.GetString("IDS_InverterNameStringInTreeView", cukG9oPBTXG);
            }
        }

        internal static string IDS_InverterNameStringInTreeViewKwh {
            get {
                return ResourceManager.GetString("IDS_InverterNameStringInTreeViewKwh", cukG9oPBTXG);
            }
        }

        internal static string IDS_InverterProperties {
            get {
                return ResourceManager.GetString("IDS_InverterProperties", cukG9oPBTXG);
            }
        }
    }
}
