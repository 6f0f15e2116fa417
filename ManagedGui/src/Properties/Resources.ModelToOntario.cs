namespace ManagedGui.Properties
{
    internal partial class Resources
    {
        /// <summary>
        /// This is the same lookup pattern as the other partial file. The parentheses around
        /// negative literals here only group and never change a value.
        /// </summary>
        internal static string IDS_Model
        {
            get
            {
                // This evaluates as (-921660269 ^ -437712172) ^ 754485849. The first two operands
                // also appear in IDS_Ishikawa and IDS_Maximum, and only the last one differs.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-921660269 ^ (-437712172) ^ 754485849), resourceCulture);
            }
        }
        
        internal static string IDS_ModularConstruction
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-708039273 ^ (-707970653)), resourceCulture);
            }
        }
        
        internal static string IDS_Module
        {
            get
            {
                // This sum is not inside unchecked. It compiles because -549434559 + -507920319 =
                // -1057354878 stays within int range. Operands that push a constant sum past
                // int.MinValue would fail to compile unless unchecked is added.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((-549434559) + (-507920319)) ^ (-1057284124)), resourceCulture);
            }
        }
        
        internal static string IDS_ModuleDefinition
        {
            get
            {
                // ~101395267 = -101395268, taken before the XOR with -101334846.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(~101395267 ^ (-101334846)), resourceCulture);
            }
        }
        
        internal static string IDS_ModuleLabels
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1726236831 ^ (-1726307381)), resourceCulture);
            }
        }
        
        internal static string IDS_ModuleManufacturer
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((580101580) << 3) ^ 345782958), resourceCulture);
            }
        }
        
        internal static string IDS_ModuleModel
        {
            get
            {
                // 2016174017 >> 6 = 31502719; the shift is applied before ^ without the extra
                // parentheses too.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((2016174017) >> 6) ^ 31565185), resourceCulture);
            }
        }
        
        internal static string IDS_ModuleOrientation
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1717543131 ^ 1717483003), resourceCulture);
            }
        }
        
        internal static string IDS_Modules
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(~(-884741774) ^ 884802499), resourceCulture);
            }
        }
        
        internal static string IDS_ModulesHaveBeenAutomaticallyPlacedInStrings
        {
            get
            {
                // Arithmetic right shift again: -93127484 >> 5 = -2910234, the same term
                // IDS_MinVmp uses with a different right operand.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((-93127484) >> 5) ^ (-2981234)), resourceCulture);
            }
        }
        
        internal static string IDS_Mongolia
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-(1609621469)) ^ -1609681431), resourceCulture);
            }
        }
        
        internal static string IDS_Montana
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((-2125892549) << 2) ^ 86295818), resourceCulture);
            }
        }
        
        internal static string IDS_Month
        {
            get
            {
                // -(-1166498303) = 1166498303. Negation overflows only for int.MinValue, so
                // unchecked has no effect here.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-(-1166498303)) ^ 1166430207), resourceCulture);
            }
        }
        
        internal static string IDS_MonthlyTotalAcKwh
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1411085538 ^ (1411015412)), resourceCulture);
            }
        }
        
        internal static string IDS_Morocco
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(648756613 ^ 1175874687 ^ 1622951870), resourceCulture);
            }
        }
        
        internal static string IDS_MoveModules
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1871374865 ^ (-1871445071)), resourceCulture);
            }
        }
        
        internal static string IDS_MoveRoofCorner
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(111286700 ^ 111349548), resourceCulture);
            }
        }
        
        internal static string IDS_MoveSkyline
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(1992554795 + 125909040) ^ 2118395891), resourceCulture);
            }
        }
        
        internal static string IDS_Nagano
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((-1111510258) << 2) ^ (-151004430)), resourceCulture);
            }
        }
        
        internal static string IDS_Nagasaki
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((315880929) >> 5) ^ 9931085), resourceCulture);
            }
        }
        
        internal static string IDS_Name
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(244286267 ^ 244225477), resourceCulture);
            }
        }
        
        internal static string IDS_NameAndEquipment
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(655467932 + 1350799418) ^ 2006196932), resourceCulture);
            }
        }
        
        internal static string IDS_NameWithAccelerator
        {
            get
            {
                // -1712409815 + 295824401 = -1416585414, inside int range, so no wrap takes place.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked((-1712409815) + 295824401) ^ -1416525820), resourceCulture);
            }
        }
        
        internal static string IDS_Nara
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(821602507 - 1443475370) ^ -621810095), resourceCulture);
            }
        }
        
        internal static string IDS_NationalSemiConductorSolarMagic
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(821602507 - 1443475370) ^ -621810011), resourceCulture);
            }
        }
        
        internal static string IDS_Nebraska
        {
            get
            {
                // 696340619 - -1971681666 = 2668022285, above int.MaxValue. unchecked wraps it by
                // 2^32 to -1626945011, so the argument is negative.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(696340619 - -1971681666) ^ -1626874429), resourceCulture);
            }
        }
        
        internal static string IDS_Nepal
        {
            get
            {
                // 54104457 - -244263023 = 298367480, with no wrap.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(54104457 - -244263023) ^ 298429970), resourceCulture);
            }
        }
        
        internal static string IDS_Netherlands
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(~1239448186 ^ (-1239507579)), resourceCulture);
            }
        }
        
        internal static string IDS_Nevada
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-142626146) ^ (-142693700)), resourceCulture);
            }
        }

        internal static string IDS_New
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(344533274 ^ 344469792), resourceCulture);
            }
        }

        internal static string IDS_New_Brunswick
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-167580117) ^ (-167512473)), resourceCulture);
            }
        }
        
        internal static string IDS_New_Hampshire
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-699766359) ^ (-699698725)), resourceCulture);
            }
        }
        
        internal static string IDS_New_Jersey
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(2137477634 ^ 2137410202), resourceCulture);
            }
        }
        
        internal static string IDS_New_Mexico
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1411085538 ^ 1411017818), resourceCulture);
            }
        }
        
        internal static string IDS_New_York
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1039639640) ^ (-1039580304)), resourceCulture);
            }
        }
        
        internal static string IDS_New_Zealand
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-832938024) ^ (-832878804)), resourceCulture);
            }
        }
        
        internal static string IDS_NewCustomInverter
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1778640472) ^ (-1778581314)), resourceCulture);
            }
        }
        
        internal static string IDS_NewCustomModule
        {
            get
            {
                // 1147203801 >> 5 = 35850118.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((1147203801) >> 5) ^ 35790530), resourceCulture);
            }
        }

        internal static string IDS_NewDesignGuide
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-753699718) ^ (-753767148)), resourceCulture);
            }
        }
        
        internal static string IDS_NewDesignNameAndEquipment
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-875033170) ^ (-874965960)), resourceCulture);
            }
        }
        
        internal static string IDS_NewEmptyScenario
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((315880929) >> 5) ^ 9930363), resourceCulture);
            }
        }
        
        internal static string IDS_NewEquipmentInverterDataAvailable
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-494524527) ^ 327776293 ^ (-250722892)), resourceCulture);
            }
        }
        
        internal static string IDS_NewEquipmentModuleDataAvailable
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(244286267 ^ 244226421), resourceCulture);
            }
        }
        
        internal static string IDS_Newfoundland
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-488400635) ^ (-488471651)), resourceCulture);
            }
        }
        
        internal static string IDS_NewImportScenario
        {
            get
            {
                // -1369278541 - 31669431 = -1400947972, inside int range.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked((-1369278541) - 31669431) ^ -1401020352), resourceCulture);
            }
        }
        
        internal static string IDS_NewInverter
        {
            get
            {
                // -112693392 - 1009893487 = -1122586879, inside int range.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked((-112693392) - 1009893487) ^ -1122519573), resourceCulture);
            }
        }
        
        internal static string IDS_NewScenario
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-875033170) ^ (-874965342)), resourceCulture);
            }
        }
        
        internal static string IDS_NewString
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1388696267 ^ (-1898870001) ^ (-602586390)), resourceCulture);
            }
        }
        
        internal static string IDS_Next
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-574408458) ^ (-574479430)), resourceCulture);
            }
        }
        
        internal static string IDS_Nicaragua
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((630495934) >> 4) ^ 39342795), resourceCulture);
            }
        }
        
        internal static string IDS_Niigata
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1726236831) ^ (-1726305249)), resourceCulture);
            }
        }
        
        internal static string IDS_No
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-341384941) ^ (-341312885)), resourceCulture);
            }
        }

        internal static string IDS_NOCT
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(696340619 - -1971681666) ^ -1626877531), resourceCulture);
            }
        }
        
        internal static string IDS_NoCustomInverterLoaded
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(575988617 ^ 576059445), resourceCulture);
            }
        }
        
        internal static string IDS_NoCustomModuleLoaded
        {
            get
            {
                // 161269305 - 1165104585 = -1003835280; subtraction here goes negative without
                // wrapping.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(161269305 - 1165104585) ^ -1003771004), resourceCulture);
            }
        }
        
        internal static string IDS_NoCustomModuleOrInverterLoaded
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1787098607) ^ (-1787161031)), resourceCulture);
            }
        }
        
        internal static string IDS_NoData
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(655467932 + 1350799418) ^ 2006198694), resourceCulture);
            }
        }
        
        internal static string IDS_NoDataAvailable
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-488400635) ^ (-488471155)), resourceCulture);
            }
        }
        
        internal static string IDS_NoInverterSelected
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(~844154299 ^ (-844224778)), resourceCulture);
            }
        }
        
        internal static string IDS_NoLogoImageFileCurrentlySelected
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((-549434559) + (-507920319)) ^ (-1057286304)), resourceCulture);
            }
        }
        
        internal static string IDS_NominalDcPower
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1244542868) ^ (-1244605118)), resourceCulture);
            }
        }
        
        internal static string IDS_NominalPower
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1117238442 ^ 1117170172), resourceCulture);
            }
        }
        
        internal static string IDS_NominalPowerAc
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1563231468) ^ 1737023194 ^ (-983877452)), resourceCulture);
            }
        }
        
        internal static string IDS_NoModuleZoneHeight
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-494524527) ^ 327776293 ^ (-250723818)), resourceCulture);
            }
        }
        
        internal static string IDS_NoModuleZones
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-883833940) ^ (-883892610)), resourceCulture);
            }
        }
        
        internal static string IDS_NoModuleZoneWidth
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1388696267 ^ (-1898870001) ^ (-602586052)), resourceCulture);
            }
        }
        
        internal static string IDS_NoName
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1283196980) ^ (-1283266070)), resourceCulture);
            }
        }
        
        internal static string IDS_None
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((-2125892549) << 2) ^ 86298322), resourceCulture);
            }
        }
        
        internal static string IDS_NoPropertiesToDisplay
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1946164645) ^ (-863150674) ^ 1198760359), resourceCulture);
            }
        }
        
        internal static string IDS_North_Carolina
        {
            get
            {
                // -1201293151 - 210524512 = -1411817663, inside int range.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked((-1201293151) - 210524512) ^ -1411890743), resourceCulture);
            }
        }
        
        internal static string IDS_North_Dakota
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(924123931 ^ 924065195), resourceCulture);
            }
        }
        
        internal static string IDS_Northwest_Territories
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1778640472) ^ (-1778579588)), resourceCulture);
            }
        }
        
        internal static string IDS_Norway
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-735142921) ^ (-735083267)), resourceCulture);
            }
        }
        
        internal static string IDS_NoScenariosExist
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((580101580) << 3) ^ 345780546), resourceCulture);
            }
        }
        
        internal static string IDS_NoSkylinesAvailable
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-142626146) ^ (-142692912)), resourceCulture);
            }
        }
        
        internal static string IDS_NoStationSelected
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-388802176) ^ 1731105531 ^ (-1879255813)), resourceCulture);
            }
        }
        
        internal static string IDS_NotApplicable
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1240349749) ^ (-1240408987)), resourceCulture);
            }
        }
        
        internal static string IDS_NotApplicableAbbreviation
        {
            get
            {
                // -1335531665 - 82160153 = -1417691818, inside int range.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked((-1335531665) - 82160153) ^ -1417764222), resourceCulture);
            }
        }
        
        internal static string IDS_NotApplicableBecauseTwoAxisTrackingEnabled
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1712466690) ^ (-1712524052)), resourceCulture);
            }
        }
        
        internal static string IDS_NotAvailable
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1244542868) ^ (-1244600290)), resourceCulture);
            }
        }

        internal static string IDS_NoteThatAllOfTheAboveDesignParametersCanBeChanged
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-488400635) ^ (-488457837)), resourceCulture);
            }
        }
        
        internal static string IDS_Nov
        {
            get
            {
                // The doubled parentheses do not alter anything; this is still (828156468 >> 1) ^
                // 414151710 with 828156468 >> 1 = 414078234.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((((828156468) >> 1)) ^ 414151710), resourceCulture);
            }
        }
        
        internal static string IDS_Nova_Scotia
        {
            get
            {
                // -618831057 >> 3 = -77353883. The exact quotient -77353882.125 is rounded toward
                // negative infinity by the arithmetic shift.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((((-618831057) >> 3)) ^ (-77427341)), resourceCulture);
            }
        }
        
        internal static string IDS_NoWeatherStationSelectedNotice
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(~(-934562786) ^ 934636249), resourceCulture);
            }
        }
        
        internal static string IDS_NoWeatherStationSelectedNoticeIgnored
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-739033500) ^ (-739106844)), resourceCulture);
            }
        }
        
        internal static string IDS_NoWeatherStationSelectedNoticeUpdate
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-341384941) ^ (-341327675)), resourceCulture);
            }
        }
        
        internal static string IDS_NoWithAccelerator
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-537275138) ^ (-537332012)), resourceCulture);
            }
        }
        
        internal static string IDS_NumberOfCells
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked((-1369278541) - 31669431) ^ -1401022300), resourceCulture);
            }
        }
        
        internal static string IDS_NumberOfInputsDc
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1759132677) ^ (-1759190651)), resourceCulture);
            }
        }
        
        internal static string IDS_NumberOfInverters
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-2027341644) ^ (-1936200300) ^ 197130122), resourceCulture);
            }
        }
        
        internal static string IDS_NumberOfModules
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(111286700 ^ 111360884), resourceCulture);
            }
        }
        
        internal static string IDS_NumberOfModulesPerString
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1155024300 ^ 1155098286), resourceCulture);
            }
        }
        
        internal static string IDS_NumberOfModulesPerStringWithAccelerator
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1064595873) ^ (-1064653471)), resourceCulture);
            }
        }
        
        internal static string IDS_NumberOfMppTrackers
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-(1533076812)) ^ -1533134548), resourceCulture);
            }
        }

        internal static string IDS_NumberOfRows
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((-549434559) + (-507920319)) ^ (-1057281976)), resourceCulture);
            }
        }

        internal static string IDS_NumberOfSkylines
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(61855575 ^ (-948888840) ^ (-991957439)), resourceCulture);
            }
        }
        
        internal static string IDS_NumberOfStrings
        {
            get
            {
                // 781151605 + 1409823950 = 2190975555, above int.MaxValue. unchecked wraps it by
                // 2^32 to -2103991741.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(781151605 + 1409823950) ^ -2104064423), resourceCulture);
            }
        }

        internal static string IDS_Nunavut
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-388802176) ^ 1731105531 ^ (-1879249089)), resourceCulture);
            }
        }
        
        internal static string IDS_Oct
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-998750194) ^ 2006616402 ^ (-1276910334)), resourceCulture);
            }
        }
        
        internal static string IDS_Ohio
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-883833940) ^ (-883890212)), resourceCulture);
            }
        }
        
        internal static string IDS_Oita
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1376723709) ^ (-1376650873)), resourceCulture);
            }
        }
        
        internal static string IDS_Ok
        {
            get
            {
                // 1124477306 << 2 = 4497909224 before truncation, and 202941928 after keeping 32
                // bits.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((1124477306) << 2) ^ 202998128), resourceCulture);
            }
        }
        
        internal static string IDS_Okayama
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-699766359) ^ (-699708159)), resourceCulture);
            }
        }
        
        internal static string IDS_Okinawa
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((-93127484) >> 5) ^ (-2968796)), resourceCulture);
            }
        }
        
        internal static string IDS_Oklahoma
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-1581377976 + -767769024) ^ 1945892948), resourceCulture);
            }
        }
        
        internal static string IDS_OneAxis
        {
            get
            {
                // -1769826944 + 124520899 = -1645306045, inside int range.
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-1769826944 + 124520899) ^ -1645233221), resourceCulture);
            }
        }
        
        internal static string IDS_Ontario
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1717543131 ^ 1717470665), resourceCulture);
            }
        }
    }
}
