/*
 * Turns plane-of-array insolation into module temperature, DC power and AC power, one step at a
 * time. CellTemp carries module temperature and absorbed light between calls through pointers.
 * DcPowr scales rated power by insolation and temperature, and DcToAc applies a load-dependent
 * inverter efficiency clipped at the rating. The methods share no fields, so the caller feeds each
 * result into the next.
 */
using System;
using PvEngineInterface;

namespace BelroVel
{
	public partial class PvSimulatorEngine : IPvSimulation
	{
		public PvSimulatorEngine()
		{
		}

		/// <summary>
		/// inoct and the temperature in tmodo are in kelvin, while ambt and the result are in
		/// Celsius. tmodo, suno and dtime hold the caller's state: previous module temperature,
		/// previous absorbed light and the step length in hours.
		/// </summary>
		public unsafe double CellTemp(double inoct, double height, double poa, double ambt, double wind, double* dtime, double* suno, double* tmodo)
		{
			double heatCapacity = 0.0;
			double convectionScale = 0.0;
			double backRatio = 0.0;
			double moduleTemp;
			double backTemp;
			double filmTemp;
			double ambientTemp;
			double convection;
			double airDensity;
			double windSpeed;
			double moduleLength;
			double backRadiation;
			double reynolds;
			double viscosity;
			double emissivity;
			double boltzmann;
			double forcedConvection;
			double decay;
			double exponent;
			double skyRadiation;
			int iteration;
			double skyTemp;
			double absorbed;
			double freeConvection;
			double grashof;
			double conductivity;
			double absorptance;
			double cellTemp;
			int initialized = 0;
			absorptance = 0.83;
			boltzmann = 5.669E-08;
			double result;
			double backFactor;
			double baseCapacity = 11000.0;
			emissivity = 0.84;
			moduleLength = 0.5;
			// Derives backRatio, convectionScale and heatCapacity from inoct alone. initialized
			// starts at 0, so this runs on every call. Example: inoct 333.15 gives heatCapacity
			// 11000 × (1 + 12/12) = 22000.
			if (initialized != 1)
			{
				windSpeed = 1.0;
				filmTemp = (inoct + 293.15) / 2.0;
				airDensity = 353.0163 / filmTemp;
				viscosity = 2.4237E-07 * Math.Pow(filmTemp, 0.76) / airDensity;
				conductivity = 0.00021695 * Math.Pow(filmTemp, 0.84);
				reynolds = windSpeed * moduleLength / viscosity;
				forcedConvection = 0.86 / Math.Pow(reynolds, 0.5) * airDensity * windSpeed * 1007.0 / Math.Pow(0.71, 0.67);
				grashof = 9.8 / filmTemp * (inoct - 293.15) * Math.Pow(moduleLength, 3.0) / Math.Pow(viscosity, 2.0) * 0.5;
				freeConvection = 0.21 * Math.Pow(grashof * 0.71, 0.32) * conductivity / moduleLength;
				convection = Math.Pow(Math.Pow(freeConvection, 3.0) + Math.Pow(forcedConvection, 3.0), 0.3333333333333333);
				backRadiation = emissivity * boltzmann * (Math.Pow(inoct, 2.0) + Math.Pow(293.15, 2.0)) * (inoct + 293.15);
				backFactor = (absorptance * 800.0 - emissivity * boltzmann * (Math.Pow(inoct, 4.0) - Math.Pow(282.21, 4.0)) - convection * (inoct - 293.15)) / ((backRadiation + convection) * (inoct - 293.15));
				backTemp = Math.Pow(Math.Pow(inoct, 4.0) - backFactor * (Math.Pow(inoct, 4.0) - Math.Pow(293.15, 4.0)), 0.25);
				// Keeps the back temperature between 293.15 and inoct, so backRatio lies in 0..1
				// when inoct is above 293.15.
				if (backTemp > inoct)
				{
					backTemp = inoct;
				}
				if (backTemp < 293.15)
				{
					backTemp = 293.15;
				}
				backRatio = (backTemp - 293.15) / (inoct - 293.15);
				convectionScale = (absorptance * 800.0 - emissivity * boltzmann * (2.0 * Math.Pow(inoct, 4.0) - Math.Pow(282.21, 4.0) - Math.Pow(backTemp, 4.0))) / (convection * (inoct - 293.15));
				heatCapacity = baseCapacity;
				if (inoct > 321.15)
				{
					heatCapacity = heatCapacity * (1.0 + (inoct - 321.15) / 12.0);
				}
				initialized = 1;
			}
			if (poa > 0.0)
			{
				ambientTemp = ambt + 273.15;
				absorbed = poa * absorptance;
				skyTemp = 0.68 * (0.0552 * Math.Pow(ambientTemp, 1.5)) + 0.32 * ambientTemp;
				// Wind is scaled from a 9.144 height by a 0.2 power. The added 0.0001 keeps the
				// Reynolds number above zero, so the forced-convection division stays finite in
				// calm air.
				windSpeed = wind * Math.Pow(height / 9.144, 0.2) + 0.0001;
				moduleTemp = *tmodo;
				// Ten fixed passes refine moduleTemp, because the film properties and radiation
				// terms depend on the temperature being solved for.
				for (iteration = 0; iteration <= 9; iteration++)
				{
					filmTemp = (moduleTemp + ambientTemp) / 2.0;
					airDensity = 353.0163 / filmTemp;
					viscosity = 2.4237E-07 * Math.Pow(filmTemp, 0.76) / airDensity;
					conductivity = 0.00021695 * Math.Pow(filmTemp, 0.84);
					reynolds = windSpeed * moduleLength / viscosity;
					forcedConvection = 0.86 / Math.Pow(reynolds, 0.5) * airDensity * windSpeed * 1007.0 / Math.Pow(0.71, 0.67);
					// Above a Reynolds number of 120000, a second forced-convection correlation
					// replaces the first.
					if (reynolds > 120000.0)
					{
						forcedConvection = 0.0282 / Math.Pow(reynolds, 0.2) * airDensity * windSpeed * 1007.0 / Math.Pow(0.71, 0.4);
					}
					grashof = 9.8 / filmTemp * Math.Abs(moduleTemp - ambientTemp) * Math.Pow(moduleLength, 3.0) / Math.Pow(viscosity, 2.0) * 0.5;
					freeConvection = 0.21 * Math.Pow(grashof * 0.71, 0.32) * conductivity / moduleLength;
					convection = convectionScale * Math.Pow(Math.Pow(freeConvection, 3.0) + Math.Pow(forcedConvection, 3.0), 0.3333333333333333);
					skyRadiation = emissivity * boltzmann * (Math.Pow(moduleTemp, 2.0) + Math.Pow(skyTemp, 2.0)) * (moduleTemp + skyTemp);
					backTemp = ambientTemp + backRatio * (moduleTemp - ambientTemp);
					backRadiation = emissivity * boltzmann * (moduleTemp * moduleTemp + backTemp * backTemp) * (moduleTemp + backTemp);
					exponent = -(convection + skyRadiation + backRadiation) / heatCapacity * *dtime * 3600.0;
					decay = 0.0;
					// For exponents at or below -10, decay stays 0, so the previous temperature
					// drops out and the module takes its balance temperature.
					if (exponent > -10.0)
					{
						decay = Math.Exp(exponent);
					}
					// Blends the previous temperature with the balance temperature of the heat
					// flows, plus a term for how absorbed light changed across the step.
					// Afterwards tmodo, suno and dtime are updated for the next call.
					moduleTemp = *tmodo * decay + ((1.0 - decay) * (convection * ambientTemp + skyRadiation * skyTemp + backRadiation * backTemp + *suno + (absorbed - *suno) / exponent) + absorbed - *suno) / (convection + skyRadiation + backRadiation);
				}
				*tmodo = moduleTemp;
				*suno = absorbed;
				*dtime = 1.0;
				cellTemp = moduleTemp - 273.15;
			}
			else
			{
				// With no light, the state is left untouched and 999 is returned, so callers must
				// treat that as no value.
				cellTemp = 999.0;
			}
			result = cellTemp;
			return result;
		}

		public double DcPowr(double reftem, double refpwr, double pwrdgr, double tmloss, double poa, double pvt)
		{
			double power;
			if (poa > 125.0)
			{
				// Linear above 125, adjusted by pwrdgr per degree of pvt away from reftem.
				power = refpwr * (1.0 + pwrdgr * (pvt - reftem)) * poa / 1000.0;
			}
			else
			{
				power = 0.0;
				if (poa > 0.1)
				{
					// Quadratic at low light. Since 0.008 × 125 = 1, it meets the linear branch at
					// 125. At or below 0.1 the output is 0.
					power = refpwr * (1.0 + pwrdgr * (pvt - reftem)) * 0.008 * poa * poa / 1000.0;
				}
			}
			// tmloss is the fraction removed from the result.
			return power * (1.0 - tmloss);
		}

		public double DcToAc(double pcrate, double efffp, double dc)
		{
			double result;
			// dcRating is the DC input that yields pcrate at efficiency efffp. efficiencyScale
			// rescales the curve by efffp relative to 0.91.
			double efficiencyScale = efffp / 0.91;
			double dcRating = pcrate / efffp;
			if (dc > 0.0)
			{
				double loadFraction = dc / dcRating;
				double efficiency;
				// Example: pcrate 5000 and efffp 0.91 give dcRating ≈ 5494.5. dc 2747 is a load of
				// 0.5, which gives efficiency 0.92075 and AC ≈ 2529.
				if (loadFraction <= 1.0)
				{
					if (loadFraction >= 0.1)
					{
						efficiency = 0.774 + 0.663 * loadFraction - 0.952 * loadFraction * loadFraction + 0.426 * loadFraction * loadFraction * loadFraction;
						if (efficiency > 0.925)
						{
							efficiency = 0.925;
						}
					}
					else
					{
						// Below 10 percent load a line takes over. It meets the cubic at about
						// 0.831 at 0.1 and reaches 0 near a load of 0.0018.
						efficiency = 8.46 * loadFraction - 0.015;
						if (efficiency < 0.0)
						{
							efficiency = 0.0;
						}
					}
					efficiency *= efficiencyScale;
					result = dc * efficiency;
				}
				else
				{
					// Above full load, output is clipped at pcrate.
					result = pcrate;
				}
			}
			else
			{
				result = 0.0;
			}
			return result;
		}
	}
}
