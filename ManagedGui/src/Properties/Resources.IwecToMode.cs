namespace ManagedGui.Properties {
    internal partial class Resources {
        
        /// <summary>
        /// The resource key is not a literal here or in any getter below. It is the string
        /// maYGAH7vbMa returns for an int built from constant arithmetic. That key is then looked
        /// up with ResourceManager.GetString under resourceCulture. Nothing is cached, so every
        /// read repeats the lookup and uses whatever culture is set at that moment.
        /// </summary>
        internal static string IDS_Iowa {
            get {
                // GetString returns null rather than throwing when no resource with this key
                // exists in the requested culture or its fallbacks, so callers can receive null. A
                // null resourceCulture makes the lookup use the current thread's UI culture.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-(740020348)) ^ -739956008), resourceCulture);
            }
        }

        internal static string IDS_Iran_dash_Islamic_Republic_of {
            get {
                // -(-245635165) is just 245635165. unchecked only matters when an operand
                // overflows, and negation overflows only for int.MinValue.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-(-245635165)) ^ 245701933), resourceCulture);
            }
        }

        internal static string IDS_Ireland {
            get {
                // Both operands are constants, so the XOR is folded at compile time and the
                // argument is fixed per getter.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1982444754 ^ 1982378340), resourceCulture);
            }
        }

        internal static string IDS_IrradianceSource {
            get {
                // Shift binds tighter than ^, so this is (1815116511 >> 3) ^ 226953867, and
                // 1815116511 >> 3 = 226889563. Putting parentheses around the XOR instead would
                // change the argument.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1815116511 >> 3 ^ 226953867), resourceCulture);
            }
        }

        internal static string IDS_Ishikawa {
            get {
                // ^ is associative and commutative, so these three operands can be reordered or
                // regrouped without changing the result. That is not true of the shift and
                // add/subtract forms used elsewhere.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-921660269 ^ -437712172 ^ 754490299), resourceCulture);
            }
        }

        internal static string IDS_Israel {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-883833940 ^ -883898956), resourceCulture);
            }
        }

        internal static string IDS_Italy {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-998750194 ^ 2006616402 ^ -1276917908), resourceCulture);
            }
        }

        internal static string IDS_ItHasBeenDetectedThatThisComputerNoGraphicsAcceleration {
            get {
                // -218796538 - -1647001808 = 1428205270, which fits in an int, so unchecked
                // changes nothing for these operands.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-218796538 - -1647001808) ^ 1428269200), resourceCulture);
            }
        }

        internal static string IDS_Iwate {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-488400635 ^ -488464443), resourceCulture);
            }
        }

        internal static string IDS_IWEC_CopyRightNotice {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1712466690 ^ -1712532952), resourceCulture);
            }
        }

        internal static string IDS_Jan {
            get {
                // For int, ~x equals -x - 1, and unary ~ applies before ^, so ~1239448186 is
                // -1239448187 going into the XOR.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(~1239448186 ^ -1239514481), resourceCulture);
            }
        }

        internal static string IDS_Japan {
            get {
                // ~-884741774 = 884741773; the ~ and the unary minus both apply before ^.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(~-884741774 ^ 884806033), resourceCulture);
            }
        }

        internal static string IDS_Jul {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-148867081 ^ -148803387), resourceCulture);
            }
        }

        internal static string IDS_Jun {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(721357456 ^ 721292756), resourceCulture);
            }
        }

        internal static string IDS_Kagawa {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-388802176 ^ 1731105531 ^ -1879258067), resourceCulture);
            }
        }

        internal static string IDS_Kagoshima {
            get {
                // 857545115 >> 6 = 13399142, because the 6 low bits are dropped before the XOR.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(857545115 >> 6 ^ 13464328), resourceCulture);
            }
        }

        internal static string IDS_Kanagawa {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-(405893069)) ^ -405825601), resourceCulture);
            }
        }

        internal static string IDS_Kansas {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-699766359 ^ -699699711), resourceCulture);
            }
        }

        internal static string IDS_Kazakhstan {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1726236831 ^ -1726304095), resourceCulture);
            }
        }

        internal static string IDS_Kentucky {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-988573079 ^ -988637815), resourceCulture);
            }
        }

        internal static string IDS_Kenya {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(~1844157047 ^ -1844092300), resourceCulture);
            }
        }

        internal static string IDS_Kochi {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-699766359 ^ -699702853), resourceCulture);
            }
        }

        internal static string IDS_Korea_dash_Democratic_PeopleAs_Republic_of {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1787098607 ^ -1787166151), resourceCulture);
            }
        }

        internal static string IDS_Korea_dash_Republic_of {
            get {
                // 315880929 >> 5 = 9871279. The same shifted term recurs in other getters, but
                // each is its own literal and can change independently.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(315880929 >> 5 ^ 9934631), resourceCulture);
            }
        }

        internal static string IDS_Kumamoto {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1388696267 ^ -1898870001 ^ -602582780), resourceCulture);
            }
        }

        internal static string IDS_Kuwait {
            get {
                // 1992554795 + 125909040 = 2118463835, just under int.MaxValue (2147483647), so no
                // wrap occurs. A larger operand would wrap because of unchecked.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(1992554795 + 125909040) ^ 2118400391), resourceCulture);
            }
        }

        internal static string IDS_Kwp {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(220268916 ^ 220201344), resourceCulture);
            }
        }

        internal static string IDS_Kyoto {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1563231468 ^ 1737023194 ^ -983880504), resourceCulture);
            }
        }

        internal static string IDS_Landscape {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(132256790 ^ 132324618), resourceCulture);
            }
        }

        internal static string IDS_Latitude {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-876572373 ^ -876505071), resourceCulture);
            }
        }

        internal static string IDS_Layout {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1946164645 ^ -863150674 ^ 1198765731), resourceCulture);
            }
        }

        internal static string IDS_LayoutPlane {
            get {
                // << on an int drops bits past bit 31 with no overflow check, even in a checked
                // context. -2125892549 << 2 keeps the low 32 bits of -8503570196, giving 86364396.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-2125892549 << 2 ^ 86301058), resourceCulture);
            }
        }

        internal static string IDS_LayoutView {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-2027341644 ^ -1936200300 ^ 197123248), resourceCulture);
            }
        }

        internal static string IDS_Left {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(267127554 >> 5 ^ 8284648), resourceCulture);
            }
        }
        
        /// <summary>
        /// -1581377976 + -767769024 = -2349147000, below int.MinValue. unchecked wraps it by 2^32
        /// to 1945820296. Without unchecked, this constant overflow is a compile error.
        /// </summary>
        internal static string IDS_Length {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-1581377976 + -767769024) ^ 1945883980), resourceCulture);
            }
        }

        internal static string IDS_Libyan_Arab_Jamahiriya {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-708039273 ^ -707976117), resourceCulture);
            }
        }

        internal static string IDS_LimitKwp {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1787098607 ^ -1787166715), resourceCulture);
            }
        }

        internal static string IDS_LimitNumModules {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(655467932 + 1350799418) ^ 2006204390), resourceCulture);
            }
        }

        internal static string IDS_Lithuania {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-446413930 + -1598320335) ^ -2044797283), resourceCulture);
            }
        }

        internal static string IDS_LoadingEquipmentInverterData {
            get {
                // -1111510258 << 2 is -4446041032 before truncation, and 32 bits leave -151073736.
                // The sign of the result can differ from the sign of the operand.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1111510258 << 2 ^ -151009728), resourceCulture);
            }
        }

        internal static string IDS_LoadingEquipmentModuleData {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1871374865 ^ -1871437997), resourceCulture);
            }
        }

        internal static string IDS_LoadingMeteonormWeatherData {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(132256790 ^ 132325098), resourceCulture);
            }
        }

        internal static string IDS_LoadingMinMaxTemperatures {
            get {
                // -350343607 + -2133921594 = -2484265201, which wraps by 2^32 to 1810702095 under
                // unchecked.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-350343607 + -2133921594) ^ 1810633777), resourceCulture);
            }
        }

        internal static string IDS_LoadingWeatherStation {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1244542868 ^ -1244609776), resourceCulture);
            }
        }

        internal static string IDS_Location {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1638437146 ^ 1638505128), resourceCulture);
            }
        }

        internal static string IDS_LocationX {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1787098607 ^ -1787166241), resourceCulture);
            }
        }

        internal static string IDS_LocationY {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-832938024 ^ -832875468), resourceCulture);
            }
        }

        internal static string IDS_Longitude {
            get {
                // 580101580 << 3 = 4640812640 before truncation, and 345845344 once reduced to 32
                // bits.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(580101580 << 3 ^ 345776746), resourceCulture);
            }
        }

        internal static string IDS_Louisiana {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(~1850563291 ^ -1850496756), resourceCulture);
            }
        }

        internal static string IDS_LowerPowerTolerance {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(630495934 >> 4 ^ 39339501), resourceCulture);
            }
        }

        internal static string IDS_Macau {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-(405893069)) ^ -405824437), resourceCulture);
            }
        }

        internal static string IDS_Madagascar {
            get {
                // 1296205599 << 5 = 41478579168 before truncation. Reduced to 32 bits it becomes
                // -1471093792, so a positive literal yields a negative argument here.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1296205599 << 5 ^ -1471025298), resourceCulture);
            }
        }

        internal static string IDS_MagDec {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-2054398727 ^ 1141979644 ^ -1046713941), resourceCulture);
            }
        }

        internal static string IDS_Maine {
            get {
                // 828156468 >> 1 = 414078234. Several getters start from this term, but editing
                // one occurrence affects only that getter.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(828156468 >> 1 ^ 414144988), resourceCulture);
            }
        }

        internal static string IDS_MakeLabelAnnotation {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1771338015 ^ 1771402691), resourceCulture);
            }
        }

        internal static string IDS_Malaysia {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-270195835 ^ -270258549), resourceCulture);
            }
        }

        internal static string IDS_Maldives {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-(405893069)) ^ -405824231), resourceCulture);
            }
        }

        internal static string IDS_Manitoba {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1717543131 ^ 1717480861), resourceCulture);
            }
        }

        internal static string IDS_ManualEntry {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1494474218 ^ 1494405256), resourceCulture);
            }
        }

        internal static string IDS_ManualMode {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(828156468 >> 1 ^ 414144670), resourceCulture);
            }
        }

        internal static string IDS_Manufacturer {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(244286267 ^ 244223647), resourceCulture);
            }
        }

        internal static string IDS_ManufacturerDashModel {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(61855575 ^ -948888840 ^ -991969177), resourceCulture);
            }
        }

        internal static string IDS_Mar {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-824257403 ^ -824190597), resourceCulture);
            }
        }

        internal static string IDS_Marshall_Islands {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(580101580 << 3 ^ 345776240), resourceCulture);
            }
        }

        internal static string IDS_Martinique {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-218796538 - -1647001808) ^ 1428267242), resourceCulture);
            }
        }

        internal static string IDS_Maryland {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1155024300 ^ 1155091440), resourceCulture);
            }
        }

        internal static string IDS_Massachusetts {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1111510258 << 2 ^ -151010752), resourceCulture);
            }
        }

        internal static string IDS_Max {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(828156468 >> 1 ^ 414145412), resourceCulture);
            }
        }

        internal static string IDS_MaxArrayInputPower {
            get {
                // -283379381 << 6 = -18136280384 before truncation, and -956411200 after keeping
                // 32 bits.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-283379381 << 6 ^ -956343184), resourceCulture);
            }
        }

        internal static string IDS_MaxCurrentDc {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1572957320 ^ 1572889192), resourceCulture);
            }
        }

        internal static string IDS_MaxDcPower {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1572957320 ^ 1572889484), resourceCulture);
            }
        }

        internal static string IDS_MaxDcVoltage {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(315880929 >> 5 ^ 9932939), resourceCulture);
            }
        }

        internal static string IDS_MaxEfficiency {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-167580117 ^ -167517853), resourceCulture);
            }
        }

        internal static string IDS_Maximize {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1111510258 << 2 ^ -151010474), resourceCulture);
            }
        }

        internal static string IDS_Maximum {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-921660269 ^ -437712172 ^ 754487757), resourceCulture);
            }
        }

        internal static string IDS_MaximumTemperature {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1563231468 ^ 1737023194 ^ -983881110), resourceCulture);
            }
        }

        internal static string IDS_MaxOperatingVoltage {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1211684817 ^ -1211750405), resourceCulture);
            }
        }

        internal static string IDS_MaxPowerAc {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1815116511 >> 3 ^ 226959197), resourceCulture);
            }
        }

        internal static string IDS_MaxPowerDc {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1719867547 ^ 1719797949), resourceCulture);
            }
        }

        internal static string IDS_MaxSystemCurrent {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1155024300 ^ 1155093994), resourceCulture);
            }
        }

        internal static string IDS_MaxSystemVoltage {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1191417998 ^ -1191348480), resourceCulture);
            }
        }

        internal static string IDS_MaxTemp {
            get {
                // 821602507 - 1443475370 = -621872863, which is inside int range, so unchecked has
                // no effect on this pair.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(821602507 - 1443475370) ^ -621811265), resourceCulture);
            }
        }

        internal static string IDS_MaxTemperature {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(~-934562786 ^ 934632281), resourceCulture);
            }
        }

        internal static string IDS_MaxVmp {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-(1533076812)) ^ -1533146540), resourceCulture);
            }
        }

        internal static string IDS_MaxVoc {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-191984781 ^ -191915125), resourceCulture);
            }
        }

        internal static string IDS_May {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(61855575 ^ -948888840 ^ -991961921), resourceCulture);
            }
        }

        internal static string IDS_Meteonorm {
            get {
                // -1781648060 + -461190537 = -2242838597, which wraps by 2^32 to 2052128699.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-1781648060 + -461190537) ^ 2052189849), resourceCulture);
            }
        }

        internal static string IDS_MeteonormDescription {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1717543131 ^ 1717481883), resourceCulture);
            }
        }

        internal static string IDS_MeteonormWeatherDataCannotBeDownloaded {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-283379381 << 6 ^ -956349516), resourceCulture);
            }
        }

        internal static string IDS_Mexico {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1944628303 ^ -1944698243), resourceCulture);
            }
        }

        internal static string IDS_Michigan {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1712466690 ^ -1712536294), resourceCulture);
            }
        }

        internal static string IDS_Mie {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-2027341644 ^ -1936200300 ^ 197117728), resourceCulture);
            }
        }

        internal static string IDS_Min {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1111510258 << 2 ^ -151003606), resourceCulture);
            }
        }

        internal static string IDS_Minimum {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(572253099 ^ 572191119), resourceCulture);
            }
        }

        internal static string IDS_MinimumTemperature {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1871374865 ^ -1871444015), resourceCulture);
            }
        }

        internal static string IDS_Minnesota {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1759132677 ^ -1759194731), resourceCulture);
            }
        }

        internal static string IDS_MinOperatingVoltage {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-(1533076812)) ^ -1533147080), resourceCulture);
            }
        }

        internal static string IDS_MinTemp {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1787098607 ^ -1787160401), resourceCulture);
            }
        }

        internal static string IDS_MinTemperature {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1283196980 ^ -1283267308), resourceCulture);
            }
        }

        internal static string IDS_MinVmp {
            get {
                // >> on a negative int is arithmetic and fills with the sign bit, rounding toward
                // negative infinity. -93127484 >> 5 = -2910234, whereas -93127484 / 32 gives
                // -2910233.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-93127484 >> 5 ^ -2980634), resourceCulture);
            }
        }

        internal static string IDS_Mismatch {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-167580117 ^ -167510733), resourceCulture);
            }
        }

        internal static string IDS_MismatchMustNotBeLessThan {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(~1850563291 ^ -1850493424), resourceCulture);
            }
        }

        internal static string IDS_MismatchRange {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1944628303 ^ -1944698685), resourceCulture);
            }
        }

        internal static string IDS_Mississippi {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1759132677 ^ -1759195037), resourceCulture);
            }
        }

        internal static string IDS_Missouri {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-350343607 + -2133921594) ^ 1810631861), resourceCulture);
            }
        }

        internal static string IDS_Miyagi {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(655467932 + 1350799418) ^ 2006197760), resourceCulture);
            }
        }

        internal static string IDS_Miyazaki {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1726236831 ^ -1726307185), resourceCulture);
            }
        }

        internal static string IDS_Mode {
            get {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(384318172 ^ 384380630), resourceCulture);
            }
        }
    }
}
