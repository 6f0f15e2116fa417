namespace ManagedGui.Properties {
    internal partial class Resources {
        
        internal static string IDS_TheExportedReportWillBeNamed {
            get {
                // Every property here follows one pattern. It builds an integer constant and
                // passes it to ProtectedStrings.Table.Get. The result of that call is used as the
                // resource name for ResourceManager.GetString. The lookup key therefore never
                // comes from the property name, so renaming a property changes no lookup, only its
                // callers. Changing any number in the expression changes which entry is read. The
                // whole expression is a compile-time constant, so it is fixed in the build and
                // costs nothing at run time. The lookup itself still runs on every get, because
                // nothing here caches the result.
                return ResourceManager.GetString(ProtectedStrings.Table.Get(1388696267 ^ -1898870001 ^ -602598020), resourceCulture);
            }
        }
        
        internal static string IDS_TheFileDoesNotExistPleaseSelectAnotherFile {
            get {
                // This property and IDS_ThreeDPlaneView share the left part -2050520421 ^
                // -981896273. Their keys differ only in the last operand. Editing the shared part
                // of one line leaves the other unchanged.
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-2050520421 ^ -981896273 ^ 1086305736), resourceCulture);
            }
        }
        
        internal static string IDS_TheFileWasCorruptedDuringTheDownload {
            get {
                // << binds tighter than ^, so this is (1124477306 << 2) ^ 203024564. Shifting left
                // by 2 drops the top two bits of the operand without any error, even under
                // checked, because shifts never raise overflow. Adding parentheses around the ^
                // would give a different key.
                return ResourceManager.GetString(ProtectedStrings.Table.Get(1124477306 << 2 ^ 203024564), resourceCulture);
            }
        }
        
        internal static string IDS_TheInverterContainsConfigErrors {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-537275138 ^ -537355954), resourceCulture);
            }
        }
        
        internal static string IDS_TheLanguageRegionComboIsInvalid {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(1394295472 ^ 1394216778), resourceCulture);
            }
        }
        
        internal static string IDS_TheMaximumAllowableSpacing {
            get {
                // IDS_TheMaximumAllowableSpacing and
                // IDS_ThePathIsTooLongToCreateADesignWithThisName both start from -1111510258 <<
                // 2. Each key must stay distinct. Two properties that produced the same integer
                // would silently return the same string.
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-1111510258 << 2 ^ -151027076), resourceCulture);
            }
        }
        
        internal static string IDS_TheMinimumAndMaximumTemperaturesCanBeChangedViaSessionProperties {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-574408458 ^ -574458254), resourceCulture);
            }
        }
        
        internal static string IDS_TheModuleAndInverterDataArePreliminary {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(1982444754 ^ 1982397378), resourceCulture);
            }
        }
        
        internal static string IDS_TheOverallDerateFactorIsUsedForDisplayPurposesOnly {
            get {
                // Constant integer arithmetic that overflows Int32 is a compile error in C#, even
                // outside a checked block. The unchecked wrapper lets the sum wrap around in two's
                // complement instead. Removing it stops the build; it does not change the value.
                return ResourceManager.GetString(ProtectedStrings.Table.Get(unchecked(-1632556739 - -1564329850) ^ -68173857), resourceCulture);
            }
        }
        
        internal static string IDS_ThePathContainsTheFollowingInvalidCharacters {
            get {
                // Shifting right by 5 discards the low five bits of 267127554 before the ^.
                // Editing those bits of the literal therefore has no effect on the key.
                return ResourceManager.GetString(ProtectedStrings.Table.Get(267127554 >> 5 ^ 8269696), resourceCulture);
            }
        }
        
        internal static string IDS_ThePathIsTooLongToCreateADesignWithThisName {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-1111510258 << 2 ^ -151020540), resourceCulture);
            }
        }
        
        internal static string IDS_ThePathIsTooLongToImportTheFile {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-921660269 ^ -437712172 ^ 754503385), resourceCulture);
            }
        }
        
        internal static string IDS_ThePathOfTheDesignIsTooLongToClone {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(unchecked(929208961 - -1018487679) ^ 1947610856), resourceCulture);
            }
        }
        
        internal static string IDS_ThePdfReportExportEncounteredAnError {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(1572957320 ^ 1572879792), resourceCulture);
            }
        }
        
        internal static string IDS_ThePdfReportWasSuccessfullyGenerated {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-95847309 ^ -95932929), resourceCulture);
            }
        }
        
        internal static string IDS_ThereAreFewDaysRemaining {
            get {
                // Negating a positive int constant cannot overflow. The unchecked wrapper
                // therefore has no effect on this value. Only negating int.MinValue would need it.
                return ResourceManager.GetString(ProtectedStrings.Table.Get(unchecked(-(740020348)) ^ -739934620), resourceCulture);
            }
        }
        
        internal static string IDS_ThereIsOneDayRemaining {
            get {
                // A left shift by 6 on a negative int discards the six high bits. The sign of the
                // result comes from whatever bit lands in position 31, not from the sign of the
                // literal.
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-283379381 << 6 ^ -956366628), resourceCulture);
            }
        }
        
        internal static string IDS_ThereWasAnErrorOpeningUserGuide {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-191984781 ^ -191899353), resourceCulture);
            }
        }
        
        internal static string IDS_ThereWasAnErrorViewingThePdfReport {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(1538587993 ^ 1538633671), resourceCulture);
            }
        }
        
        internal static string IDS_TheSelectedModelIsMissingDataForThePower {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-488400635 ^ -488453141), resourceCulture);
            }
        }
        
        internal static string IDS_TheSessionFileIsNotCompatibleWithThisVersionOfPvDesigner {
            get {
                // The sum of these two positive literals exceeds int.MaxValue. It wraps to a
                // negative number before the ^ is applied, and the second operand is written
                // against that wrapped value.
                return ResourceManager.GetString(ProtectedStrings.Table.Get(unchecked(781151605 + 1409823950) ^ -2104037111), resourceCulture);
            }
        }
        
        internal static string IDS_TheWeatherDataFileIsCorrupt {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(unchecked(-1769826944 + 124520899) ^ -1645228923), resourceCulture);
            }
        }
        
        internal static string IDS_ThisIsAFree60DayTrial {
            get {
                // ~ is bitwise complement and binds tighter than ^. For any int x, ~x equals -x -
                // 1, so the left operand is the complement, not the plain negation, of the
                // literal.
                return ResourceManager.GetString(ProtectedStrings.Table.Get(~101395267 ^ -101351244), resourceCulture);
            }
        }
        
        internal static string IDS_ThreeDPlaneView {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-2050520421 ^ -981896273 ^ 1086303498), resourceCulture);
            }
        }
        
        internal static string IDS_TimeZone {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(1117238442 ^ 1117184194), resourceCulture);
            }
        }
        
        internal static string IDS_ToAddModulesStringMustBeSelected {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(~1239448186 ^ -1239494399), resourceCulture);
            }
        }
        
        internal static string IDS_Tochigi {
            get {
                // Three properties (IDS_Tochigi, IDS_Undo,
                // IDS_UseMeteonormToAutomaticallySetTheTemp) share -1778640472 as the left
                // operand. Keeping their right operands different is what keeps their keys apart.
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-1778640472 ^ -1778561672), resourceCulture);
            }
        }
        
        internal static string IDS_Tokushima {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-148867081 ^ -148823267), resourceCulture);
            }
        }
        
        internal static string IDS_Tokyo {
            get {
                // Subtracting a negative literal adds its magnitude. Written inside unchecked, the
                // difference may wrap past int.MaxValue without a compile error.
                return ResourceManager.GetString(ProtectedStrings.Table.Get(unchecked(-218796538 - -1647001808) ^ 1428290526), resourceCulture);
            }
        }
        
        internal static string IDS_Top {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(unchecked(-1781648060 + -461190537) ^ 2052172453), resourceCulture);
            }
        }
        
        internal static string IDS_Total {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(unchecked(-350343607 + -2133921594) ^ 1810647615), resourceCulture);
            }
        }
        
        internal static string IDS_TotalModules {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-1759132677 ^ -1759209795), resourceCulture);
            }
        }
        
        internal static string IDS_TotalNumOfModules {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(1158975073 >> 4 ^ 72359308), resourceCulture);
            }
        }
        
        internal static string IDS_TotalUnshadedAnnualInsolationAtOptimalOrientation {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(344533274 ^ 344489090), resourceCulture);
            }
        }
        
        internal static string IDS_Tottori {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(unchecked(-1781648060 + -461190537) ^ 2052172221), resourceCulture);
            }
        }
        
        internal static string IDS_ToUseMeteonormYouMustDownload {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-1064595873 ^ -1064642433), resourceCulture);
            }
        }
        
        internal static string IDS_Toyama {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(unchecked(696340619 - -1971681666) ^ -1626891157), resourceCulture);
            }
        }
        
        internal static string IDS_Tracking {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-142626146 ^ -142678816), resourceCulture);
            }
        }
        
        internal static string IDS_TrackingMode {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(431752970 >> 1 ^ 215962911), resourceCulture);
            }
        }
        
        internal static string IDS_TrackingRange {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(unchecked(-713878148 + -449285725) ^ -1163210335), resourceCulture);
            }
        }
        
        internal static string IDS_Tunisia {
            get {
                // ~ applied to a negative literal yields a positive value, because ~x is -x - 1.
                // Other Tunisia-to-United-States entries share this left operand. Only the right
                // operand of ^ distinguishes their keys.
                return ResourceManager.GetString(ProtectedStrings.Table.Get(~-934562786 ^ 934616325), resourceCulture);
            }
        }
        
        internal static string IDS_Turkey {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(unchecked(1629237641 - 147027193) ^ 1482287726), resourceCulture);
            }
        }
        
        internal static string IDS_TwoAxis {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(721357456 ^ 721313158), resourceCulture);
            }
        }
        
        internal static string IDS_Ukraine {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(267127554 >> 5 ^ 8271720), resourceCulture);
            }
        }
        
        internal static string IDS_Undefined {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(~1850563291 ^ -1850477970), resourceCulture);
            }
        }
        
        internal static string IDS_Undo {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-1778640472 ^ -1778561344), resourceCulture);
            }
        }
        
        internal static string IDS_Undo_Cmd {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-921660269 ^ -437712172 ^ 754501947), resourceCulture);
            }
        }
        
        internal static string IDS_UndoRedo_Format {
            get {
                // GetString returns null when the resource set holds no entry for the key. Callers
                // that pass this value to string.Format must handle that case, because a null
                // format string throws ArgumentNullException.
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-735142921 ^ -735064977), resourceCulture);
            }
        }
        
        internal static string IDS_United_Arab_Emirates {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-1712466690 ^ -1712553156), resourceCulture);
            }
        }
        
        internal static string IDS_United_Kingdom {
            get {
                // ^ is associative, so three-term chains like this one can be regrouped without
                // changing the result. Mixing in + or - would not regroup the same way, because ^
                // binds looser than those operators.
                return ResourceManager.GetString(ProtectedStrings.Table.Get(61855575 ^ -948888840 ^ -991978919), resourceCulture);
            }
        }
        
        internal static string IDS_United_States {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(~-934562786 ^ 934614015), resourceCulture);
            }
        }
        
        internal static string IDS_United_States_Minor_Outlying_Islands {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-537275138 ^ -537359174), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsA {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(1124477306 << 2 ^ 203029872), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsAngleDegrees {
            get {
                // IDS_Total and IDS_UnitsAngleDegrees share the same unchecked sum as their left
                // operand. Only the right operand of ^ separates the two entries.
                return ResourceManager.GetString(ProtectedStrings.Table.Get(unchecked(-350343607 + -2133921594) ^ 1810646975), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsCelciusSymbol {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-537275138 ^ -537359328), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsDegrees {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(unchecked(-1662959042 + 283390336) ^ -1379652944), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsDegreesAbbreviation {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(unchecked(-218796538 - -1647001808) ^ 1428289508), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsDegreesCelcius {
            get {
                // When resourceCulture is null, ResourceManager uses the current thread's UI
                // culture. It then falls back through parent cultures to the neutral resources if
                // no localized entry exists.
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-2027341644 ^ -1936200300 ^ 197102670), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsDegreesFahrenheit {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(630495934 >> 4 ^ 39325707), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsFahrenheitSymbol {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(648756613 ^ 1175874687 ^ 1622935586), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsFeet {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(1815116511 >> 3 ^ 226973013), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsFeetAbbreviation {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(unchecked(-446413930 + -1598320335) ^ -2044817685), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsHz {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(1638437146 ^ 1638517624), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsInch {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-1712466690 ^ -1712550270), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsInchAbbreviation {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(1388696267 ^ -1898870001 ^ -602602658), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsKg {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-2054398727 ^ 1141979644 ^ -1046724651), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsKilometers {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(572253099 ^ 572176705), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsKilometersAbbreviation {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-1283196980 ^ -1283281704), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsKwh {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(1301377969 ^ 1301293287), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsKwhOverMeterSquared {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(~1850563291 ^ -1850474922), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsMaOverKelvin {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(unchecked(-549434559 + -507920319) ^ -1057271764), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsMeters {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-283379381 << 6 ^ -956364516), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsMetersAbbreviation {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-191984781 ^ -191901555), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsMiles {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(1719867547 ^ 1719813283), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsMilesAbbreviation {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(1154453198 ^ 1154405014), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsMilliMeter {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(unchecked(-(740020348)) ^ -739937516), resourceCulture);
            }
        }
        
        internal static string IDS_UNitsMilliMeterAbbreviation {
            get {
                // Lookup keys come from the computed integer, not from the member name. The odd
                // capitalisation of this property name therefore has no effect on which string is
                // returned.
                return ResourceManager.GetString(ProtectedStrings.Table.Get(unchecked(-(405893069)) ^ -405812087), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsMm {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-1727653834 ^ -1727576886), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsMmSquared {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-1047156884 ^ -1047201158), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsMvOverKelvin {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-832938024 ^ -832896282), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsPercent {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(132256790 ^ 132335994), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsPercentOverKelvin {
            get {
                // << by 5 on a negative literal drops five high bits, and the result can change
                // sign. The right operand of ^ is written against that shifted value, not against
                // the literal.
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-710233417 << 5 ^ -1252586640), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsV {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(unchecked(1992554795 + 125909040) ^ 2118413459), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsVoc {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-2125892549 << 2 ^ 86281484), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsW {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(unchecked(-446413930 + -1598320335) ^ -2044819141), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsWp {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-699766359 ^ -699713603), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsYard {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(unchecked(655467932 + 1350799418) ^ 2006215672), resourceCulture);
            }
        }
        
        internal static string IDS_UnitsYardAbbreviation {
            get {
                // >> on a negative int is an arithmetic shift, so the sign bit is copied in from
                // the left and the result stays negative. An uint operand here would shift in
                // zeros instead and yield a different key.
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-93127484 >> 5 ^ -2963030), resourceCulture);
            }
        }
        
        internal static string IDS_UpperPowerTolerance {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-1871374865 ^ -1871426707), resourceCulture);
            }
        }
        
        internal static string IDS_Uruguay {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(2137477634 ^ 2137394358), resourceCulture);
            }
        }
        
        internal static string IDS_UseMetenormToAutomaticallySetTheWeather {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-988573079 ^ -988623705), resourceCulture);
            }
        }
        
        internal static string IDS_UseMeteonormToAutomaticallySetTheTemp {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-1778640472 ^ -1778563456), resourceCulture);
            }
        }
        
        internal static string IDS_UseSolarMagic {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(~-934562786 ^ 934614175), resourceCulture);
            }
        }
        
        internal static string IDS_UseWeatherDataAlreadyOnHardDiskNotice {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(unchecked(-713878148 + -449285725) ^ -1163208517), resourceCulture);
            }
        }
        
        internal static string IDS_Utah {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(924123931 ^ 924081377), resourceCulture);
            }
        }
        
        internal static string IDS_Uzbekistan {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-618831057 >> 3 ^ -77411221), resourceCulture);
            }
        }
        
        internal static string IDS_Value {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-1047156884 ^ -1047214270), resourceCulture);
            }
        }
        
        internal static string IDS_Venezuela {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-2125892549 << 2 ^ 86290600), resourceCulture);
            }
        }
        
        internal static string IDS_Vermont {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-2027341644 ^ -1936200300 ^ 197113154), resourceCulture);
            }
        }
        
        internal static string IDS_Vertical {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(-488400635 ^ -488441479), resourceCulture);
            }
        }
        
        internal static string IDS_VerticalAlignment {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(1124477306 << 2 ^ 203015536), resourceCulture);
            }
        }
        
        internal static string IDS_VerticalSpacing {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(1222869741 ^ 943930140 ^ 1889655095), resourceCulture);
            }
        }
        
        internal static string IDS_Viet_Nam {
            get {
                return ResourceManager.GetString(ProtectedStrings.Table.Get(~1239448186 ^ -1239489163), resourceCulture);
            }
        }
        
        internal static string IDS_View {
            get {
                // This getter, like the others, reads the resource anew on every access. Callers
                // that need a stable string across a culture change should capture the value once.
                return ResourceManager.GetString(ProtectedStrings.Table.Get(1638437146 ^ 1638526998), resourceCulture);
            }
        }
    }
}
