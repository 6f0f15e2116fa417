namespace ManagedGui.Properties {
    internal partial class Resources {
        
        /// <summary>
        /// Every property in this class follows one pattern. It asks ResourceManager for a string
        /// by key, passes resourceCulture, and returns the result unchanged. Nothing is cached
        /// here, so each read does a fresh lookup and reflects the culture in effect at that
        /// moment. A caller that stores the returned string keeps the old language after a culture
        /// change.
        /// </summary>
        internal static string IDS_OpenCircuitVoltage {
            get {
                // The key is whatever maYGAH7vbMa returns for the integer argument, and that
                // argument is the only thing tying this property to its resource entry. The
                // argument is a constant expression folded at compile time. C# precedence applies
                // the subtraction before the ^, so it reads as (a - b) ^ c. Regrouping it or
                // editing either operand gives a different integer and therefore a different key.
                // If a key is absent, GetString returns null rather than throwing, so a wrong
                // integer shows up as a missing label, not as an exception.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1335531665 - 82160153 ^ -1417766790), resourceCulture);
            }
        }

        /// <summary>
        /// When resourceCulture is null, ResourceManager resolves the string for the current UI
        /// culture and falls back through parent cultures to the neutral resources.
        /// </summary>
        internal static string IDS_OpenLogoImage {
            get {
                // Several getters share the left operand 575988617, IDS_Orientation among them.
                // Only the right operand separates their keys, so changing that one number is
                // enough to point a getter at another entry.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(575988617 ^ 576046805), resourceCulture);
            }
        }

        internal static string IDS_OpensWindowAnnotation {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1538587993 ^ 1538644187), resourceCulture);
            }
        }

        internal static string IDS_OptionalAnnotation {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1982444754 ^ 1982370154), resourceCulture);
            }
        }

        internal static string IDS_OptionalDescriptionForTheNoModuleZone {
            get {
                // The left shift is evaluated before the ^. Shifts are never overflow-checked in
                // C#, so -283379381 << 6 drops its high bits silently and compiles without
                // unchecked. The same left operand is reused by several getters below, each told
                // apart only by its right operand.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-283379381 << 6 ^ -956336344), resourceCulture);
            }
        }

        internal static string IDS_Oregon {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1244542868 ^ -1244598702), resourceCulture);
            }
        }

        internal static string IDS_Orientation {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(575988617 ^ 576046559), resourceCulture);
            }
        }

        internal static string IDS_Osaka {
            get {
                // Subtraction binds tighter than ^. Here 821602507 - 1443475370 = -621872863,
                // which stays inside int range, so no unchecked is needed.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(821602507 - 1443475370 ^ -621813927), resourceCulture);
            }
        }

        internal static string IDS_Overall {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-753699718 ^ -753773836), resourceCulture);
            }
        }

        internal static string IDS_OverallDcToAcDerateFactor {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-283379381 << 6 ^ -956337048), resourceCulture);
            }
        }

        internal static string IDS_Pakistan {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(857545115 >> 6 ^ 13456000), resourceCulture);
            }
        }

        internal static string IDS_Palau {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-549434559 + -507920319 ^ -1057280896), resourceCulture);
            }
        }

        internal static string IDS_Paraguay {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-753699718 ^ -753773726), resourceCulture);
            }
        }

        internal static string IDS_PdfReportCreated {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-415363292 ^ -415291376), resourceCulture);
            }
        }

        internal static string IDS_Pennsylvania {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1211684817 ^ -1211756721), resourceCulture);
            }
        }

        internal static string IDS_Peru {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1759132677 ^ -1759189889), resourceCulture);
            }
        }

        internal static string IDS_Philippines {
            get {
                // ~ binds tighter than ^, so the complement is taken first. Since ~x equals -x -
                // 1, ~1844157047 is -1844157048 before it is combined.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(~1844157047 ^ -1844100592), resourceCulture);
            }
        }

        internal static string IDS_PlaneDimensions {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1982444754 ^ 1982370664), resourceCulture);
            }
        }

        internal static string IDS_PlaneHeight {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(315880929 >> 5 ^ 9943115), resourceCulture);
            }
        }

        internal static string IDS_PlaneLength {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-283379381 << 6 ^ -956335418), resourceCulture);
            }
        }

        internal static string IDS_PlaneLengthWithAccelerator {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(580101580 << 3 ^ 345769544), resourceCulture);
            }
        }

        internal static string IDS_PlaneOrientation {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(~-884741774 ^ 884817637), resourceCulture);
            }
        }

        internal static string IDS_PlanePosition {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-2003211939 << 2 ^ 577015264), resourceCulture);
            }
        }

        internal static string IDS_PlaneSize {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1332877731 ^ -1332949273), resourceCulture);
            }
        }

        internal static string IDS_PlaneWidth {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(384318172 ^ 384373252), resourceCulture);
            }
        }

        internal static string IDS_PlaneWidthWithAccelerator {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1369278541 - 31669431 ^ -1401023996), resourceCulture);
            }
        }

        internal static string IDS_PleaseBeAwareAutoStringToolWillChangeStringConfig {
            get {
                // A chain made only of ^ gives the same value under any grouping or order, because
                // XOR is associative and commutative. That freedom does not extend to chains that
                // mix in shifts or arithmetic.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-494524527 ^ 327776293 ^ -250710398), resourceCulture);
            }
        }

        internal static string IDS_PleaseClickTheNextButtonToContinueWithTheAutoLayoutGuide {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-415363292 ^ -415291776), resourceCulture);
            }
        }

        internal static string IDS_PleaseSelectYourWeatherStation {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-574408458 ^ -574483754), resourceCulture);
            }
        }

        internal static string IDS_PleaseWait {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-277090696 ^ -277167088), resourceCulture);
            }
        }

        internal static string IDS_PleaseWaitWhileYourReportIsGenerated {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1064595873 ^ -1064655657), resourceCulture);
            }
        }

        internal static string IDS_Poland {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1769826944 + 124520899 ^ -1645234785), resourceCulture);
            }
        }

        internal static string IDS_Portrait {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-998750194 ^ 2006616402 ^ -1276908632), resourceCulture);
            }
        }

        internal static string IDS_Portugal {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-735142921 ^ -735072025), resourceCulture);
            }
        }

        internal static string IDS_PressEditToAddADescription {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(132256790 ^ 132333370), resourceCulture);
            }
        }

        internal static string IDS_PressSelectToSelectACustomInverter {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(721357456 ^ 721297916), resourceCulture);
            }
        }

        internal static string IDS_PressSelectToSelectACustomModule {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-277090696 ^ -277166652), resourceCulture);
            }
        }

        internal static string IDS_PressSelectToSelectACustomModuleOrInverter {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(344533274 ^ 344458514), resourceCulture);
            }
        }

        internal static string IDS_Prev {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(161269305 - 1165104585 ^ -1003774952), resourceCulture);
            }
        }

        internal static string IDS_Previous {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-753699718 ^ -753772538), resourceCulture);
            }
        }

        internal static string IDS_Prince_Edward_Island {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-283379381 << 6 ^ -956334504), resourceCulture);
            }
        }

        internal static string IDS_ProblemLoadingDesignWithBetaSoftware {
            get {
                // unchecked is required here. 696340619 - -1971681666 = 2668022285, which exceeds
                // int.MaxValue (2147483647). In a constant expression that overflow is a compile
                // error; with unchecked it wraps modulo 2^32 to 2668022285 - 4294967296 =
                // -1626945011 before the ^. Removing unchecked breaks the build rather than
                // changing the key.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(696340619 - -1971681666) ^ -1626872127), resourceCulture);
            }
        }

        internal static string IDS_ProcessingDotDotDot {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-2027341644 ^ -1936200300 ^ 197130240), resourceCulture);
            }
        }

        internal static string IDS_ProvideValueForThisField {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-2054398727 ^ 1141979644 ^ -1046722473), resourceCulture);
            }
        }

        internal static string IDS_Puerto_Rico {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(572253099 ^ 572182053), resourceCulture);
            }
        }

        internal static string IDS_PvDesignerDisabledNoLicense {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(572253099 ^ 572182043), resourceCulture);
            }
        }

        internal static string IDS_PvDesignerReport {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(821602507 - 1443475370 ^ -621816621), resourceCulture);
            }
        }

        internal static string IDS_PvDesignerSessionGuide {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-824257403 ^ -824182117), resourceCulture);
            }
        }

        internal static string IDS_PvModuleNameplateDcRating {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1411085538 ^ 1411013300), resourceCulture);
            }
        }

        internal static string IDS_PvModuleNameplateDcRatingRange {
            get {
                // On a signed int, >> is an arithmetic shift, so the sign bit is copied in and
                // -618831057 >> 3 stays negative. Casting to uint first would produce a different
                // value and so a different key.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-618831057 >> 3 ^ -77430031), resourceCulture);
            }
        }

        internal static string IDS_PvWattsEquivalent {
            get {
                // -(-245635165) is simply 245635165. The double negation is exact because the
                // value is far from int.MinValue, where negation would overflow.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-(-245635165) ^ 245708417), resourceCulture);
            }
        }

        internal static string IDS_Quebec {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-488400635 ^ -488458737), resourceCulture);
            }
        }

        internal static string IDS_QuestionMark {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-740020348 ^ -739966810), resourceCulture);
            }
        }

        internal static string IDS_RangeOfAcceptableValues {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-883833940 ^ -883888918), resourceCulture);
            }
        }

        internal static string IDS_RangePlusMinus {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1769826944 + 124520899 ^ -1645236029), resourceCulture);
            }
        }

        internal static string IDS_Recommended {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1064595873 ^ -1064656393), resourceCulture);
            }
        }

        internal static string IDS_RecommendedDescription {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(924123931 ^ 924069073), resourceCulture);
            }
        }

        internal static string IDS_Rectangle {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(267127554 >> 5 ^ 8278106), resourceCulture);
            }
        }

        internal static string IDS_Redo {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1394295472 ^ 1394242192), resourceCulture);
            }
        }

        internal static string IDS_Redo_Cmd {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1404829248 ^ -1299658953 ^ -516814525), resourceCulture);
            }
        }

        internal static string IDS_ReferenceOnly {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1154453198 ^ 1154399902), resourceCulture);
            }
        }

        internal static string IDS_ReferenceOnlyDescription {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-713878148 + -449285725 ^ -1163217047), resourceCulture);
            }
        }

        internal static string IDS_Region {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-341384941 ^ -341323359), resourceCulture);
            }
        }

        internal static string IDS_RenameNoModuleZone {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1102727739 - 732646791 ^ -1835312908), resourceCulture);
            }
        }

        internal static string IDS_RenameScenario {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-2050520421 ^ -981896273 ^ 1086310862), resourceCulture);
            }
        }

        internal static string IDS_Report {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1063660581 ^ 1063722247), resourceCulture);
            }
        }

        internal static string IDS_Required {
            get {
                // This sum also needs unchecked. -1581377976 + -767769024 = -2349147000 is below
                // int.MinValue (-2147483648), so it wraps to -2349147000 + 4294967296 = 1945820296
                // before the ^.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-1581377976 + -767769024) ^ 1945890226), resourceCulture);
            }
        }

        internal static string IDS_RequiredAnnotation {
            get {
                // 1296205599 << 5 pushes bits out of the top and can flip the sign of the result.
                // Like every shift, it is exempt from overflow checks.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1296205599 << 5 ^ -1471032650), resourceCulture);
            }
        }

        internal static string IDS_RequiredComponentNotInstalledCorrectly {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1712466690 ^ -1712528008), resourceCulture);
            }
        }

        internal static string IDS_RequiredComponentNotInstalledCorrectlyDetails {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(267127554 >> 5 ^ 8278406), resourceCulture);
            }
        }

        internal static string IDS_RequiredDescription {
            get {
                // Shifting right by one halves the positive operand exactly: 828156468 >> 1 =
                // 414078234, with no remainder lost because the low bit is zero.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(828156468 >> 1 ^ 414148446), resourceCulture);
            }
        }

        internal static string IDS_Restore {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-93127484 >> 5 ^ -2972272), resourceCulture);
            }
        }

        internal static string IDS_Results {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-2027341644 ^ -1936200300 ^ 197126064), resourceCulture);
            }
        }

        internal static string IDS_Retry {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-405893069 ^ -405822823), resourceCulture);
            }
        }

        internal static string IDS_Rhode_Island {
            get {
                // 431752970 is even, so >> 1 loses nothing and yields 215876485.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(431752970 >> 1 ^ 215953733), resourceCulture);
            }
        }

        internal static string IDS_Right {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1222869741 ^ 943930140 ^ 1889635093), resourceCulture);
            }
        }

        internal static string IDS_Romania {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1662959042 + 283390336 ^ -1379647164), resourceCulture);
            }
        }

        internal static string IDS_RoofAzimuthTool {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-283379381 << 6 ^ -956341804), resourceCulture);
            }
        }

        internal static string IDS_RoofCorners {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-618831057 >> 3 ^ -77422757), resourceCulture);
            }
        }

        internal static string IDS_RoofPlaneDimensionsCanNotBeChangedInAutoLayoutGuide {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(721357456 ^ 721304048), resourceCulture);
            }
        }

        internal static string IDS_RoofProperties {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(220268916 ^ 220215974), resourceCulture);
            }
        }

        internal static string IDS_RunAutoLayoutGuide {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-148867081 ^ -148814835), resourceCulture);
            }
        }

        internal static string IDS_Russian_Federation {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-2050520421 ^ -981896273 ^ 1086311710), resourceCulture);
            }
        }

        internal static string IDS_Saga {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1111510258 << 2 ^ -150996894), resourceCulture);
            }
        }

        internal static string IDS_Saitama {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-494524527 ^ 327776293 ^ -250713126), resourceCulture);
            }
        }

        internal static string IDS_Saskatchewan {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(~1850563291 ^ -1850502740), resourceCulture);
            }
        }

        internal static string IDS_Saudi_Arabia {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-735142921 ^ -735072421), resourceCulture);
            }
        }

        internal static string IDS_Save {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-574408458 ^ -574485466), resourceCulture);
            }
        }

        internal static string IDS_SaveAs {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1494474218 ^ 1494411534), resourceCulture);
            }
        }

        internal static string IDS_SaveAsCustom {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-998750194 ^ 2006616402 ^ -1276906080), resourceCulture);
            }
        }

        internal static string IDS_SaveCsvFileAs {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-713878148 + -449285725 ^ -1163218369), resourceCulture);
            }
        }

        internal static string IDS_SaveCsvFileFilter {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1404829248 ^ -1299658953 ^ -516813775), resourceCulture);
            }
        }

        internal static string IDS_SavePdfReportAs {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-699766359 ^ -699704099), resourceCulture);
            }
        }

        internal static string IDS_ScenarioListHeader {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(993896931 << 6 ^ -815051426), resourceCulture);
            }
        }

        internal static string IDS_ScenarioName {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1283196980 ^ -1283276286), resourceCulture);
            }
        }

        internal static string IDS_ScenarioNameExists {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(267127554 >> 5 ^ 8279466), resourceCulture);
            }
        }

        internal static string IDS_ScenariosAreaTitle {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1111510258 << 2 ^ -150996454), resourceCulture);
            }
        }

        internal static string IDS_ScenarioSimulationResults {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1064595873 ^ -1064650739), resourceCulture);
            }
        }

        internal static string IDS_ScrollItemsDown {
            get {
                // 1992554795 + 125909040 = 2118463835, which is just under int.MaxValue, so this
                // compiles without unchecked. Raising either operand by more than 29019812 would
                // overflow and turn it into a compile error unless the sum is wrapped in
                // unchecked.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1992554795 + 125909040 ^ 2118387659), resourceCulture);
            }
        }

        internal static string IDS_ScrollItemsUp {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1787098607 ^ -1787151189), resourceCulture);
            }
        }

        internal static string IDS_Select {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1778640472 ^ -1778569400), resourceCulture);
            }
        }

        internal static string IDS_SelectACompanyLogoImageToIncludeInTheReport {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-446413930 + -1598320335 ^ -2044796353), resourceCulture);
            }
        }

        internal static string IDS_SelectAnotherFile {
            get {
                // unchecked is needed again. 781151605 + 1409823950 = 2190975555 exceeds
                // int.MaxValue and wraps to 2190975555 - 4294967296 = -2103991741 before the ^.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(781151605 + 1409823950) ^ -2104060647), resourceCulture);
            }
        }

        internal static string IDS_SelectCustomInverter {
            get {
                // The left side is the same wrapped subtraction used for
                // IDS_ProblemLoadingDesignWithBetaSoftware. Only the right operand of the ^ keeps
                // the two keys apart, so the unchecked wrapper must stay here as well.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(696340619 - -1971681666) ^ -1626866299), resourceCulture);
            }
        }

        internal static string IDS_SelectCustomModule {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-95847309 ^ -95925297), resourceCulture);
            }
        }

        internal static string IDS_SelectDesignToImport {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1063660581 ^ 1063721929), resourceCulture);
            }
        }
    }
}
