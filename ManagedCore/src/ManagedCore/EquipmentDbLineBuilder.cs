using System.Globalization;
using Lanlevio.Equipment;

namespace ManagedCore
{
    /// <summary>
    /// Turns a record of the catalogue reader into the ';'-separated line that
    /// Equipment.ParseDbLine reads, one field for each member of ModuleDefinition.Field or
    /// InverterDefinition.Field, in that order; a missing value is an empty field.
    /// </summary>
    public static class EquipmentDbLineBuilder
    {
        public static string GetModuleDbLine(ModuleData m)
        {
            return string.Join(";", m.Model, m.Manufacturer, F(m.Pmpp), F(m.Vmpp), F(m.Impp), F(m.Voc), F(m.Isc),
                F(m.MaxSystemVoltage), F(m.MaxSystemCurrent), F(m.PmppToleranceHighPercent), F(m.PmppToleranceLowPercent),
                F(m.GammaPmppPercent), F(m.BetaVocPercent), F(m.Length), F(m.Width), F(m.Depth), F(m.Noct));
        }

        public static string GetInverterDbLine(InverterData i)
        {
            return string.Join(";", i.Model, i.Manufacturer, F(i.MaxDcInputPower), F(i.NominalPowerDc), F(i.MaxDcVoltage),
                F(i.MinOperatingVoltage), F(i.MaxOperatingVoltage), F(i.MaxCurrentDc), F(i.MaxPowerAc), F(i.NominalPowerAc),
                F(i.MaxEfficiency), F(i.EuroEtaWeightedEfficiency), F(i.CecWeightedEfficieny), F(i.NumberOfInputsDc),
                F(i.NumberOfMppTrackers));
        }

        private static string F(double? value)
        {
            return value.HasValue ? value.Value.ToString("R", CultureInfo.InvariantCulture) : string.Empty;
        }
    }
}
