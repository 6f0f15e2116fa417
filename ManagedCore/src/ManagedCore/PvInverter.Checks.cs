namespace ManagedCore
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using static ManagedCore.ScenarioSimulator;

	/// <summary>
	/// The electrical limit checks of PerformElectricalChecks. Module values are taken at the
	/// session's design temperatures: the coldest gives the highest voltages and power, the
	/// warmest the lowest voltage. A scenario outside a session is checked over a new session's
	/// range (Session.MIN_TEMP_LIMIT to MAX_TEMP_LIMIT).
	/// </summary>
	public partial class PvInverter
	{
		/// <summary>
		/// The names under which this class raises PropertyChanged.
		/// </summary>
		public static class Properties
		{
			public const string AcStatus = "AcStatus";
			public const string AllowEditNumberOfModulesPerString = "AllowEditNumberOfModulesPerString";
			public const string AnnualAcOutput = "AnnualAcOutput";
			public const string DcBalancingPercentage = "DcBalancingPercentage";
			public const string Definition = "Definition";
			public const string ErrorRangeMax = "ErrorRangeMax";
			public const string ErrorRangeMin = "ErrorRangeMin";
			public const string Idc = "Idc";
			public const string IdcErrorMsg = "IdcErrorMsg";
			public const string IsEnabled = "IsEnabled";
			public const string MaxNumberOfModulesPerString = "MaxNumberOfModulesPerString";
			public const string MinNumberOfModulesPerString = "MinNumberOfModulesPerString";
			public const string Name = "Name";
			public const string NumberOfModulesPerString = "NumberOfModulesPerString";
			public const string NumberOfModulesPerStringValid = "NumberOfModulesPerStringValid";
			public const string Pac = "Pac";
			public const string PacErrorMsg = "PacErrorMsg";
			public const string Pdc = "Pdc";
			public const string PdcErrorMsg = "PdcErrorMsg";
			public const string PvStringOrientation = "PvStringOrientation";
			public const string VMax = "VMax";
			public const string VMaxErrorMsg = "VMaxErrorMsg";
			public const string VMin = "VMin";
			public const string VMinErrorMsg = "VMinErrorMsg";
			public const string VocMax = "VocMax";
			public const string VocMaxErrorMsg = "VocMaxErrorMsg";
		}

		private const double STC_TEMPERATURE = 25;

		/// <summary>
		/// Voltage and current limits over the strings wired to the DC inputs: the lowest string
		/// MPP voltage when warmest, the highest MPP and open-circuit voltages when coldest, and the
		/// sum of the string currents. A limit the inverter does not give (zero or empty) is
		/// reported as not specified instead.
		/// </summary>
		private void LookForMissingCriticalDataDsi()
		{
			double minTemp, maxTemp;
			GetDesignTemperatures(out minTemp, out maxTemp);
			List<PvString> strings = GetNonEmptyPvStrings();

			VMin = strings.Count == 0 ? 0 : strings.Min(s => s.PvModules.Sum(m => Vmpp(m.ModuleDefinition, maxTemp)));
			VMax = strings.Count == 0 ? 0 : strings.Max(s => s.PvModules.Sum(m => Vmpp(m.ModuleDefinition, minTemp)));
			VocMax = strings.Count == 0 ? 0 : strings.Max(s => s.PvModules.Sum(m => Voc(m.ModuleDefinition, minTemp)));
			Idc = strings.Sum(s => s.PvModules.Min(m => (double)m.ModuleDefinition.ModuleMaxPowerCurrent));

			CheckLimit(strings.Count > 0 && VMin < m_InverterDefinition.MinInputV, m_InverterDefinition.MinInputV, SystemWarning.NoMinVSpecified, SystemWarning.MinVNotMet, VMin, maxTemp);
			CheckLimit(VMax > m_InverterDefinition.MaxInputV, m_InverterDefinition.MaxInputV, SystemWarning.NoMaxVSpecified, SystemWarning.MaxVExceeded, VMax, minTemp);
			CheckLimit(VocMax > m_InverterDefinition.MaxVoltDC, m_InverterDefinition.MaxVoltDC, SystemWarning.NoMaxVocSpecified, SystemWarning.MaxVocExceeded, VocMax, minTemp);
			CheckLimit(Idc > m_InverterDefinition.MaxCurrentDC, m_InverterDefinition.MaxCurrentDC, SystemWarning.NoMaxCurrentSpecified, SystemWarning.MaxCurrentExceeded, Idc, STC_TEMPERATURE);
		}

		/// <summary>
		/// Power limits over the modules of the connected strings: their DC power when coldest,
		/// and the AC power that gives at the inverter's maximum efficiency (all of it when no
		/// efficiency is given).
		/// </summary>
		private void LookForMissingCriticalDataModules()
		{
			double minTemp, maxTemp;
			GetDesignTemperatures(out minTemp, out maxTemp);
			double efficiency = m_InverterDefinition.MaximumEff > 0 ? m_InverterDefinition.MaximumEff / 100 : 1;

			Pdc = GetNonEmptyPvStrings().Sum(s => s.PvModules.Sum(m => Pmpp(m.ModuleDefinition, minTemp)));
			Pac = Pdc * efficiency;

			CheckLimit(Pdc > m_InverterDefinition.MaxPowerDC, m_InverterDefinition.MaxPowerDC, SystemWarning.NoMaxPowerSpecified, SystemWarning.MaxPowerExceeded, Pdc, minTemp);
			CheckLimit(Pac > m_InverterDefinition.MaxPowerAC, m_InverterDefinition.MaxPowerAC, SystemWarning.NoMaxPowerAcSpecified, SystemWarning.MaxPowerAcExceeded, Pac, minTemp);
		}

		/// <summary>
		/// Strings in parallel on one DC input must hold the same number of modules. Also works
		/// out the range of modules per string that keeps within the voltage limits (ErrorRangeMin
		/// stays int.MaxValue and ErrorRangeMax int.MinValue when a limit or module value is
		/// missing) and whether NumberOfModulesPerString lies in it.
		/// </summary>
		private void CheckStringModules()
		{
			foreach (PvInverterDcConnection connection in PvInverterDcConnections)
			{
				if (connection.PvStrings.Where(s => s.IsConnected && s.ContainsPvModules).Select(s => s.PvModules.Count).Distinct().Count() > 1)
				{
					LimitCheckSystemWarningInfo.Add(new SystemWarningInfo(SystemWarning.StringsMismatched));
				}
			}

			double minTemp, maxTemp;
			GetDesignTemperatures(out minTemp, out maxTemp);
			PvModule module = GetPvModules().FirstOrDefault();
			ModuleDefinition definition = module != null ? module.ModuleDefinition : (Scenario != null ? Scenario.ModuleDefinition : null);

			int rangeMin = int.MaxValue;
			int rangeMax = int.MinValue;
			if (definition != null)
			{
				double vmppWarm = Vmpp(definition, maxTemp);
				double vmppCold = Vmpp(definition, minTemp);
				double vocCold = Voc(definition, minTemp);
				if (m_InverterDefinition.MinInputV > 0 && vmppWarm > 0)
				{
					rangeMin = (int)Math.Ceiling(m_InverterDefinition.MinInputV / vmppWarm);
				}
				if (m_InverterDefinition.MaxInputV > 0 && m_InverterDefinition.MaxVoltDC > 0 && vmppCold > 0 && vocCold > 0)
				{
					rangeMax = (int)Math.Floor(Math.Min(m_InverterDefinition.MaxInputV / vmppCold, m_InverterDefinition.MaxVoltDC / vocCold));
				}
			}
			ErrorRangeMin = rangeMin;
			ErrorRangeMax = rangeMax;
			NumberOfModulesPerStringValid = NumberOfModulesPerString >= rangeMin && NumberOfModulesPerString <= rangeMax;
		}

		private void CheckLimit(bool exceeded, double limit, SystemWarning notSpecified, SystemWarning broken, double value, double temperature)
		{
			if (limit <= 0)
			{
				LimitCheckSystemWarningInfo.Add(new SystemWarningInfo(notSpecified));
			}
			else if (exceeded)
			{
				LimitCheckSystemWarningInfo.Add(new SystemWarningInfo(broken, value, limit, temperature));
			}
		}

		private void GetDesignTemperatures(out double minTemp, out double maxTemp)
		{
			Session session = Scenario != null && Scenario.ParentScenarioManager != null ? Scenario.ParentScenarioManager.ParentSession : null;
			minTemp = session != null ? session.MinTemperature : Session.MIN_TEMP_LIMIT;
			maxTemp = session != null ? session.MaxTemperature : Session.MAX_TEMP_LIMIT;
		}

		private static double Voc(ModuleDefinition definition, double temperature)
		{
			return definition.OpenCircuitVolt + definition.OpenCircuitVoltTemp * (temperature - STC_TEMPERATURE);
		}

		/// <summary>
		/// The MPP voltage changes with temperature at the open-circuit voltage's rate (%/C).
		/// </summary>
		private static double Vmpp(ModuleDefinition definition, double temperature)
		{
			return definition.ModuleMaxPowerVolt * (1 + definition.TemperatureCoefficientOpenCircuitVoltage / 100 * (temperature - STC_TEMPERATURE));
		}

		private static double Pmpp(ModuleDefinition definition, double temperature)
		{
			return definition.ModulePowerWattPeak * (1 + definition.MaxPowerTempCoef / 100 * (temperature - STC_TEMPERATURE));
		}
	}
}
