/*
 * Returns localized strings from the resource manager, one read-only property per resource key.
 * Each getter passes a key identical to its own property name, together with resourceCulture, to
 * ResourceManager.GetString and returns the result unchanged.
 */
namespace ManagedGui.Properties {
    internal partial class Resources {
        
        internal static string IDS_ViewReportNow {
            get {
                // GetString looks the key up for resourceCulture, or for the current UI culture
                // when that field is null, falls back to more neutral cultures, and returns null
                // when no resource with that key exists.
                return ResourceManager.GetString("IDS_ViewReportNow", resourceCulture);
            }
        }
        
        internal static string IDS_Virgin_Islands_PUdotSdotP {
            get {
                return ResourceManager.GetString("IDS_Virgin_Islands_PUdotSdotP", resourceCulture);
            }
        }
        
        internal static string IDS_Virginia {
            get {
                return ResourceManager.GetString("IDS_Virginia", resourceCulture);
            }
        }
        
        internal static string IDS_VoltageAtMPP {
            get {
                return ResourceManager.GetString("IDS_VoltageAtMPP", resourceCulture);
            }
        }
        
        internal static string IDS_Wakayama {
            get {
                return ResourceManager.GetString("IDS_Wakayama", resourceCulture);
            }
        }
        
        internal static string IDS_Warning {
            get {
                return ResourceManager.GetString("IDS_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        /// A property and its key must be renamed together; if they differ, the getter returns null
        /// instead of failing at compile time.
        /// </summary>
        internal static string IDS_WarningCurrentScreenResolutionNotEnough {
            get {
                return ResourceManager.GetString("IDS_WarningCurrentScreenResolutionNotEnough", resourceCulture);
            }
        }
        
        internal static string IDS_Washington {
            get {
                return ResourceManager.GetString("IDS_Washington", resourceCulture);
            }
        }
        
        internal static string IDS_Weather {
            get {
                return ResourceManager.GetString("IDS_Weather", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key keeps the spelling of the property name letter for letter, so it must match the
        /// resource file exactly.
        /// </summary>
        internal static string IDS_Weather_Station_To_Far_Warning {
            get {
                return ResourceManager.GetString("IDS_Weather_Station_To_Far_Warning", resourceCulture);
            }
        }
        
        internal static string IDS_WeatherDataDownloadDvdError {
            get {
                return ResourceManager.GetString("IDS_WeatherDataDownloadDvdError", resourceCulture);
            }
        }
        
        internal static string IDS_WeatherDataDownloadHardDiskError {
            get {
                return ResourceManager.GetString("IDS_WeatherDataDownloadHardDiskError", resourceCulture);
            }
        }
        
        internal static string IDS_WeatherDataDownloadWebError {
            get {
                return ResourceManager.GetString("IDS_WeatherDataDownloadWebError", resourceCulture);
            }
        }
        
        internal static string IDS_WeatherDataDvdNotFoundNotice {
            get {
                return ResourceManager.GetString("IDS_WeatherDataDvdNotFoundNotice", resourceCulture);
            }
        }
        
        /// <summary>
        /// Here too the key is written exactly as the property is named, including its spelling,
        /// and must match the resource entry.
        /// </summary>
        internal static string IDS_WeatherDataOnlyLocalAreAvailiableNotice {
            get {
                return ResourceManager.GetString("IDS_WeatherDataOnlyLocalAreAvailiableNotice", resourceCulture);
            }
        }
        
        internal static string IDS_WeatherDataSource {
            get {
                return ResourceManager.GetString("IDS_WeatherDataSource", resourceCulture);
            }
        }
        
        internal static string IDS_WeatherDataSummary {
            get {
                return ResourceManager.GetString("IDS_WeatherDataSummary", resourceCulture);
            }
        }
        
        internal static string IDS_WeatherProperties {
            get {
                return ResourceManager.GetString("IDS_WeatherProperties", resourceCulture);
            }
        }
        
        internal static string IDS_WeatherStation {
            get {
                return ResourceManager.GetString("IDS_WeatherStation", resourceCulture);
            }
        }
        
        internal static string IDS_WeatherStationName {
            get {
                return ResourceManager.GetString("IDS_WeatherStationName", resourceCulture);
            }
        }
        
        internal static string IDS_WeatherStations {
            get {
                return ResourceManager.GetString("IDS_WeatherStations", resourceCulture);
            }
        }
        
        internal static string IDS_Weight {
            get {
                return ResourceManager.GetString("IDS_Weight", resourceCulture);
            }
        }
        
        internal static string IDS_WeightedEfficiency {
            get {
                return ResourceManager.GetString("IDS_WeightedEfficiency", resourceCulture);
            }
        }
        
        internal static string IDS_Welcome {
            get {
                return ResourceManager.GetString("IDS_Welcome", resourceCulture);
            }
        }
        
        internal static string IDS_WelcomeToPvDesigner {
            get {
                return ResourceManager.GetString("IDS_WelcomeToPvDesigner", resourceCulture);
            }
        }
        
        internal static string IDS_WelcomeToThePvDesignerSessionGuide {
            get {
                return ResourceManager.GetString("IDS_WelcomeToThePvDesignerSessionGuide", resourceCulture);
            }
        }
        
        internal static string IDS_West_Virginia {
            get {
                return ResourceManager.GetString("IDS_West_Virginia", resourceCulture);
            }
        }
        
        internal static string IDS_Width {
            get {
                return ResourceManager.GetString("IDS_Width", resourceCulture);
            }
        }
        
        internal static string IDS_Wisconsin {
            get {
                return ResourceManager.GetString("IDS_Wisconsin", resourceCulture);
            }
        }
        
        internal static string IDS_WorkArea {
            get {
                return ResourceManager.GetString("IDS_WorkArea", resourceCulture);
            }
        }
        
        internal static string IDS_WorkAreaHeight {
            get {
                return ResourceManager.GetString("IDS_WorkAreaHeight", resourceCulture);
            }
        }
        
        internal static string IDS_WorkAreaWidth {
            get {
                return ResourceManager.GetString("IDS_WorkAreaWidth", resourceCulture);
            }
        }
        
        /// <summary>
        /// Nothing is cached in these getters; each read looks the string up again through the
        /// resource manager.
        /// </summary>
        internal static string IDS_WouldYouLikeToDeleteFailedDesign {
            get {
                return ResourceManager.GetString("IDS_WouldYouLikeToDeleteFailedDesign", resourceCulture);
            }
        }
        
        internal static string IDS_WouldYouLikeToSelectTheCustomInverterNow {
            get {
                return ResourceManager.GetString("IDS_WouldYouLikeToSelectTheCustomInverterNow", resourceCulture);
            }
        }
        
        internal static string IDS_WouldYouLikeToSelectTheCustomModuleNow {
            get {
                return ResourceManager.GetString("IDS_WouldYouLikeToSelectTheCustomModuleNow", resourceCulture);
            }
        }
        
        internal static string IDS_Wyoming {
            get {
                return ResourceManager.GetString("IDS_Wyoming", resourceCulture);
            }
        }
        
        internal static string IDS_Yamagata {
            get {
                return ResourceManager.GetString("IDS_Yamagata", resourceCulture);
            }
        }
        
        internal static string IDS_Yamaguchi {
            get {
                return ResourceManager.GetString("IDS_Yamaguchi", resourceCulture);
            }
        }
        
        internal static string IDS_Yamanashi {
            get {
                return ResourceManager.GetString("IDS_Yamanashi", resourceCulture);
            }
        }
        
        internal static string IDS_Yes {
            get {
                return ResourceManager.GetString("IDS_Yes", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every getter here, this returns the raw resource text without any formatting or
        /// argument substitution.
        /// </summary>
        internal static string IDS_YesWithAccelerator {
            get {
                return ResourceManager.GetString("IDS_YesWithAccelerator", resourceCulture);
            }
        }
        
        internal static string IDS_YourFree60DayTrialOfTheLanlevioPvDesignerExpired {
            get {
                return ResourceManager.GetString("IDS_YourFree60DayTrialOfTheLanlevioPvDesignerExpired", resourceCulture);
            }
        }
        
        internal static string IDS_Yukon_Territory {
            get {
                return ResourceManager.GetString("IDS_Yukon_Territory", resourceCulture);
            }
        }
        
        internal static string IDS_Zimbabwe {
            get {
                return ResourceManager.GetString("IDS_Zimbabwe", resourceCulture);
            }
        }
        
        /// <summary>
        /// The last getter follows the same pattern: the key equals the property name and is looked
        /// up with resourceCulture.
        /// </summary>
        internal static string IDS_Zoom {
            get {
                return ResourceManager.GetString("IDS_Zoom", resourceCulture);
            }
        }
    }
}
