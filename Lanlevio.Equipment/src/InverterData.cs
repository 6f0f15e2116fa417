/*
 * Holds one inverter's specification as plain public fields with no logic; every numeric field is
 * nullable, so an unknown rating can stay null instead of being mistaken for zero.
 */
namespace Lanlevio.Equipment
{
	public class InverterData
	{
		public string Model;
		public string Manufacturer;
		public double? MaxDcInputPower;
		public double? NominalPowerDc;
		public double? MaxDcVoltage;
		public double? MinOperatingVoltage;
		public double? MaxOperatingVoltage;
		public double? MaxCurrentDc;
		public double? MaxPowerAc;
		public double? NominalPowerAc;
		public double? MaxEfficiency;
		public double? EuroEtaWeightedEfficiency;
		public double? CecWeightedEfficieny;
		/// <summary>
		/// Inputs and trackers are counts, so these two are int? while the ratings are double?.
		/// </summary>
		public int? NumberOfInputsDc;
		public int? NumberOfMppTrackers;

		public InverterData()
		{
		}
	} // end class InverterData
} // end namespace Lanlevio.Equipment
