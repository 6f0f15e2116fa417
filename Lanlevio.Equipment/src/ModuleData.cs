/*
 * Holds one module's datasheet as plain public fields with no logic of its own. Each number is
 * nullable, so an absent value stays null rather than reading as zero. Dates, cell technology and
 * Bipv are kept as raw strings.
 */
namespace Lanlevio.Equipment
{
	public class ModuleData
	{
		public string Model;
		public string Manufacturer;
		public double? Pmpp;
		public double? Vmpp;
		public double? Impp;
		public double? Voc;
		public double? Isc;
		public double? MaxSystemVoltage;
		public double? MaxSystemCurrent;
		public double? PmppToleranceHighPercent;
		public double? PmppToleranceLowPercent;
		public double? GammaPmppPercent;
		public double? BetaVocPercent;
		public double? Length;
		public double? Width;
		public double? Depth;
		public double? Noct;
		public int? CellCount;
		public string CellTechnology;
		public double? AlphaIscPercent;
		public string Bipv;
		/// <summary>
		/// Kept as a string, so no date format is checked or parsed here.
		/// </summary>
		public string MeasurementDate;
		/// <summary>
		/// The FiveParam fields form one group; since any of them may be null, a caller using the
		/// group should check each one.
		/// </summary>
		public double? FiveParamAref;
		public double? FiveParamILref;
		public double? FiveParamIoref;
		public double? FiveParamRs;
		public double? FiveParamRshref;
		public double? FiveParamAdjust;
		public double? PPtc;
		public string ModuleManufDate;
		public int? ParallelSubstrings;
		public double? AlphaImppPercent;
		/// <summary>
		/// The Sandia fields are not declared in index order (C0 and C1 come before the A and B
		/// series, C4 to C7 at the end), so map them by name, not by position.
		/// </summary>
		public double? SandiaCoefC0;
		public double? SandiaCoefC1;
		public double? SandiaMbVoc;
		public double? BetaMppPercent;
		public double? SandiaMbVmpp;
		public double? SandiaDiodeFactor;
		public double? SandiaCoefC2;
		public double? SandiaCoefC3;
		public double? SandiaCoefA0;
		public double? SandiaCoefA1;
		public double? SandiaCoefA2;
		public double? SandiaCoefA3;
		public double? SandiaCoefA4;
		public double? SandiaCoefB0;
		public double? SandiaCoefB1;
		public double? SandiaCoefB2;
		public double? SandiaCoefB3;
		public double? SandiaCoefB4;
		public double? SandiaCoefB5;
		public double? SandiaThermalVoltage;
		public double? SandiaDiffuseAcceptanceFactor;
		public double? SandiaTempFactorA;
		public double? SandiaTempFactorB;
		public double? SandiaCoefC4;
		public double? SandiaCoefC5;
		public double? SandiaIxo;
		public double? SandiaIxxo;
		public double? SandiaCoefC6;
		public double? SandiaCoefC7;

		/// <summary>
		/// Leaves every field null, because all of them are reference or nullable types.
		/// </summary>
		public ModuleData()
		{
		}
	} // end class ModuleData
} // end namespace Lanlevio.Equipment
