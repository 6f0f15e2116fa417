namespace ManagedGui.Properties {
    internal partial class Resources {
        
        internal static string IDS_ViewReportNow {
            get {
                return ResourceManager.GetString("IDS_ViewReportNow", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Virgin_Islands_PUdotSdotP {
            get {
                return ResourceManager.GetString("IDS_Virgin_Islands_PUdotSdotP", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Virginia {
            get {
                return ResourceManager.GetString("IDS_Virginia", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_VoltageAtMPP {
            get {
                return ResourceManager.GetString("IDS_VoltageAtMPP", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Wakayama {
            get {
                return ResourceManager.GetString("IDS_Wakayama", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Warning {
            get {
                return ResourceManager.GetString("IDS_Warning", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_WarningCurrentScreenResolutionNotEnough {
            get {
                return ResourceManager.GetString("IDS_WarningCurrentScreenResolutionNotEnough", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Washington {
            get {
                return ResourceManager.GetString("IDS_Washington", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Weather {
            get {
                return ResourceManager.GetString("IDS_Weather", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Weather_Station_To_Far_Warning {
            get {
                return ResourceManager.GetString("IDS_Weather_Station_To_Far_Warning", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_WeatherDataDownloadDvdError {
            get {
                return ResourceManager.GetString("IDS_WeatherDataDownloadDvdError", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_WeatherDataDownloadHardDiskError {
            get {
                return ResourceManager.GetString("IDS_WeatherDataDownloadHardDiskError", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_WeatherDataDownloadWebError {
            get {
                return ResourceManager.GetString("IDS_WeatherDataDownloadWebError", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_WeatherDataDvdNotFoundNotice {
            get {
                return ResourceManager.GetString("IDS_WeatherDataDvdNotFoundNotice", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_WeatherDataOnlyLocalAreAvailiableNotice {
            get {
                return ResourceManager.GetString("IDS_WeatherDataOnlyLocalAreAvailiableNotice", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_WeatherDataSource {
            get {
                return ResourceManager.GetString("IDS_WeatherDataSource", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_WeatherDataSummary {
            get {
                return ResourceManager.GetString("IDS_WeatherDataSummary", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_WeatherProperties {
            get {
                return ResourceManager.GetString("IDS_WeatherProperties", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_WeatherStation {
            get {
                return ResourceManager.GetString("IDS_WeatherStation", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_WeatherStationName {
            get {
                return ResourceManager.GetString("IDS_WeatherStationName", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_WeatherStations {
            get {
                return ResourceManager.GetString("IDS_WeatherStations", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Weight {
            get {
                return ResourceManager.GetString("IDS_Weight", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_WeightedEfficiency {
            get {
                return ResourceManager.GetString("IDS_WeightedEfficiency", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Welcome {
            get {
                return ResourceManager.GetString("IDS_Welcome", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_WelcomeToPvDesigner {
            get {
                return ResourceManager.GetString("IDS_WelcomeToPvDesigner", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_WelcomeToThePvDesignerSessionGuide {
            get {
                return ResourceManager.GetString("IDS_WelcomeToThePvDesignerSessionGuide", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_West_Virginia {
            get {
                return ResourceManager.GetString("IDS_West_Virginia", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Width {
            get {
                return ResourceManager.GetString("IDS_Width", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Wisconsin {
            get {
                return ResourceManager.GetString("IDS_Wisconsin", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_WorkArea {
            get {
                return ResourceManager.GetString("IDS_WorkArea", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_WorkAreaHeight {
            get {
                return ResourceManager.GetString("IDS_WorkAreaHeight", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_WorkAreaWidth {
            get {
                return ResourceManager.GetString("IDS_WorkAreaWidth", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_WouldYouLikeToDeleteFailedDesign {
            get {
                return ResourceManager.GetString("IDS_WouldYouLikeToDeleteFailedDesign", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_WouldYouLikeToSelectTheCustomInverterNow {
            get {
                return ResourceManager.GetString("IDS_WouldYouLikeToSelectTheCustomInverterNow", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_WouldYouLikeToSelectTheCustomModuleNow {
            get {
                return ResourceManager.GetString("IDS_WouldYouLikeToSelectTheCustomModuleNow", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Wyoming {
            get {
                return ResourceManager.GetString("IDS_Wyoming", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Yamagata {
            get {
                return ResourceManager.GetString("IDS_Yamagata", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Yamaguchi {
            get {
                return ResourceManager.GetString("IDS_Yamaguchi", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Yamanashi {
            get {
                return ResourceManager.GetString("IDS_Yamanashi", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Yes {
            get {
                return ResourceManager.GetString("IDS_Yes", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_YesWithAccelerator {
            get {
                return ResourceManager.GetString("IDS_YesWithAccelerator", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_YourFree60DayTrialOfTheLanlevioPvDesignerExpired {
            get {
                return ResourceManager.GetString("IDS_YourFree60DayTrialOfTheLanlevioPvDesignerExpired", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Yukon_Territory {
            get {
                return ResourceManager.GetString("IDS_Yukon_Territory", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Zimbabwe {
            get {
                return ResourceManager.GetString("IDS_Zimbabwe", cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Zoom {
            get {
                return ResourceManager.GetString("IDS_Zoom", cukG9oPBTXG);
            }
        }
    }
}
