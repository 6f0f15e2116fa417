namespace ManagedGui.Properties
{
    internal partial class Resources
    {
        internal static string IDS_Model
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-921660269 ^ (-437712172) ^ 754485849), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_ModularConstruction
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-708039273 ^ (-707970653)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Module
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((-549434559) + (-507920319)) ^ (-1057284124)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_ModuleDefinition
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(~101395267 ^ (-101334846)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_ModuleLabels
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1726236831 ^ (-1726307381)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_ModuleManufacturer
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((580101580) << 3) ^ 345782958), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_ModuleModel
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((2016174017) >> 6) ^ 31565185), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_ModuleOrientation
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1717543131 ^ 1717483003), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Modules
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(~(-884741774) ^ 884802499), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_ModulesHaveBeenAutomaticallyPlacedInStrings
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((-93127484) >> 5) ^ (-2981234)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Mongolia
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-(1609621469)) ^ -1609681431), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Montana
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((-2125892549) << 2) ^ 86295818), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Month
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-(-1166498303)) ^ 1166430207), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_MonthlyTotalAcKwh
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1411085538 ^ (1411015412)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Morocco
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(648756613 ^ 1175874687 ^ 1622951870), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_MoveModules
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1871374865 ^ (-1871445071)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_MoveRoofCorner
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(111286700 ^ 111349548), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_MoveSkyline
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(1992554795 + 125909040) ^ 2118395891), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Nagano
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((-1111510258) << 2) ^ (-151004430)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Nagasaki
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((315880929) >> 5) ^ 9931085), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Name
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(244286267 ^ 244225477), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NameAndEquipment
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(655467932 + 1350799418) ^ 2006196932), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NameWithAccelerator
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked((-1712409815) + 295824401) ^ -1416525820), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Nara
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(821602507 - 1443475370) ^ -621810095), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NationalSemiConductorSolarMagic
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(821602507 - 1443475370) ^ -621810011), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Nebraska
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(696340619 - -1971681666) ^ -1626874429), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Nepal
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(54104457 - -244263023) ^ 298429970), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Netherlands
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(~1239448186 ^ (-1239507579)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Nevada
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-142626146) ^ (-142693700)), cukG9oPBTXG);
            }
        }

        internal static string IDS_New
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(344533274 ^ 344469792), cukG9oPBTXG);
            }
        }

        internal static string IDS_New_Brunswick
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-167580117) ^ (-167512473)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_New_Hampshire
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-699766359) ^ (-699698725)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_New_Jersey
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(2137477634 ^ 2137410202), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_New_Mexico
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1411085538 ^ 1411017818), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_New_York
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1039639640) ^ (-1039580304)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_New_Zealand
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-832938024) ^ (-832878804)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NewCustomInverter
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1778640472) ^ (-1778581314)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NewCustomModule
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((1147203801) >> 5) ^ 35790530), cukG9oPBTXG);
            }
        }

        internal static string IDS_NewDesignGuide
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-753699718) ^ (-753767148)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NewDesignNameAndEquipment
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-875033170) ^ (-874965960)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NewEmptyScenario
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((315880929) >> 5) ^ 9930363), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NewEquipmentInverterDataAvailable
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-494524527) ^ 327776293 ^ (-250722892)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NewEquipmentModuleDataAvailable
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(244286267 ^ 244226421), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Newfoundland
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-488400635) ^ (-488471651)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NewImportScenario
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked((-1369278541) - 31669431) ^ -1401020352), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NewInverter
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked((-112693392) - 1009893487) ^ -1122519573), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NewScenario
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-875033170) ^ (-874965342)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NewString
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1388696267 ^ (-1898870001) ^ (-602586390)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Next
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-574408458) ^ (-574479430)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Nicaragua
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((630495934) >> 4) ^ 39342795), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Niigata
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1726236831) ^ (-1726305249)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_No
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-341384941) ^ (-341312885)), cukG9oPBTXG);
            }
        }

        internal static string IDS_NOCT
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(696340619 - -1971681666) ^ -1626877531), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NoCustomInverterLoaded
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(575988617 ^ 576059445), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NoCustomModuleLoaded
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(161269305 - 1165104585) ^ -1003771004), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NoCustomModuleOrInverterLoaded
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1787098607) ^ (-1787161031)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NoData
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(655467932 + 1350799418) ^ 2006198694), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NoDataAvailable
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-488400635) ^ (-488471155)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NoInverterSelected
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(~844154299 ^ (-844224778)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NoLogoImageFileCurrentlySelected
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((-549434559) + (-507920319)) ^ (-1057286304)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NominalDcPower
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1244542868) ^ (-1244605118)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NominalPower
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1117238442 ^ 1117170172), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NominalPowerAc
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1563231468) ^ 1737023194 ^ (-983877452)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NoModuleZoneHeight
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-494524527) ^ 327776293 ^ (-250723818)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NoModuleZones
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-883833940) ^ (-883892610)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NoModuleZoneWidth
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1388696267 ^ (-1898870001) ^ (-602586052)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NoName
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1283196980) ^ (-1283266070)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_None
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((-2125892549) << 2) ^ 86298322), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NoPropertiesToDisplay
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1946164645) ^ (-863150674) ^ 1198760359), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_North_Carolina
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked((-1201293151) - 210524512) ^ -1411890743), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_North_Dakota
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(924123931 ^ 924065195), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Northwest_Territories
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1778640472) ^ (-1778579588)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Norway
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-735142921) ^ (-735083267)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NoScenariosExist
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((580101580) << 3) ^ 345780546), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NoSkylinesAvailable
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-142626146) ^ (-142692912)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NoStationSelected
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-388802176) ^ 1731105531 ^ (-1879255813)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NotApplicable
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1240349749) ^ (-1240408987)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NotApplicableAbbreviation
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked((-1335531665) - 82160153) ^ -1417764222), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NotApplicableBecauseTwoAxisTrackingEnabled
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1712466690) ^ (-1712524052)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NotAvailable
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1244542868) ^ (-1244600290)), cukG9oPBTXG);
            }
        }

        internal static string IDS_NoteThatAllOfTheAboveDesignParametersCanBeChanged
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-488400635) ^ (-488457837)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Nov
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((((828156468) >> 1)) ^ 414151710), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Nova_Scotia
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((((-618831057) >> 3)) ^ (-77427341)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NoWeatherStationSelectedNotice
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(~(-934562786) ^ 934636249), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NoWeatherStationSelectedNoticeIgnored
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-739033500) ^ (-739106844)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NoWeatherStationSelectedNoticeUpdate
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-341384941) ^ (-341327675)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NoWithAccelerator
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-537275138) ^ (-537332012)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NumberOfCells
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked((-1369278541) - 31669431) ^ -1401022300), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NumberOfInputsDc
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1759132677) ^ (-1759190651)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NumberOfInverters
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-2027341644) ^ (-1936200300) ^ 197130122), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NumberOfModules
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(111286700 ^ 111360884), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NumberOfModulesPerString
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1155024300 ^ 1155098286), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NumberOfModulesPerStringWithAccelerator
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1064595873) ^ (-1064653471)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NumberOfMppTrackers
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-(1533076812)) ^ -1533134548), cukG9oPBTXG);
            }
        }

        internal static string IDS_NumberOfRows
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((-549434559) + (-507920319)) ^ (-1057281976)), cukG9oPBTXG);
            }
        }

        internal static string IDS_NumberOfSkylines
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(61855575 ^ (-948888840) ^ (-991957439)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_NumberOfStrings
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(781151605 + 1409823950) ^ -2104064423), cukG9oPBTXG);
            }
        }

        internal static string IDS_Nunavut
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-388802176) ^ 1731105531 ^ (-1879249089)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Oct
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-998750194) ^ 2006616402 ^ (-1276910334)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Ohio
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-883833940) ^ (-883890212)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Oita
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-1376723709) ^ (-1376650873)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Ok
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((1124477306) << 2) ^ 202998128), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Okayama
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa((-699766359) ^ (-699708159)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Okinawa
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(((-93127484) >> 5) ^ (-2968796)), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Oklahoma
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-1581377976 + -767769024) ^ 1945892948), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_OneAxis
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(unchecked(-1769826944 + 124520899) ^ -1645233221), cukG9oPBTXG);
            }
        }
        
        internal static string IDS_Ontario
        {
            get
            {
                return ResourceManager.GetString(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(1717543131 ^ 1717470665), cukG9oPBTXG);
            }
        }
    }
}
