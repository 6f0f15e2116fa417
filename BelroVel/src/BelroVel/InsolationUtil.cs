/*
 * Turns hourly weather values into insolation on a fixed or tracking surface. ComputeInsolation
 * calls ComputerSolarAngle, which places the sun with SolarPos and the surface with Incident2. It
 * then runs Perez twice, once with the direct normal value and once with it set to zero, and
 * passes each sum through Transpoa so the loss at steep incidence comes off only the beam part.
 * MgSunMonth also calls SolarPos on its own to find a day's sunrise and sunset. Angles move
 * between the methods in radians, and Incident2 converts its tilt and azimuth inputs from degrees.
 */
using System;
using PvEngineInterface;

namespace BelroVel
{
	public partial class InsolationUtil
	{
		public unsafe InsolationUtil()
		{
		}

		/// <summary>
		/// timezone goes in as a whole number because the cast truncates toward zero, so 5.5
		/// becomes 5 and -3.5 becomes -3. sunRise and sunSet are fractional hours that limit the
		/// part of the hour in which the sun is sampled.
		/// </summary>
		public static ISunDayInsolationIntervalItem ComputeInsolation(float longitude, float latitude, float timezone, double tilt, double azimuth, int year, int month, int day, int hour, float directNormal, float diffuse, float albedo, float sunRise, float sunSet, int sunRiseHour, int sunSetHour, int mode, float trackingLimit)
		{
			double[] angles = null;
			double directPlusDiffuse;

			// Needs three entries because Incident2 writes incidence, surface tilt and surface
			// azimuth into it.
			angles = new double[3];
			double solarAngle = InsolationUtil.ComputerSolarAngle(year, month, day, hour, latitude, longitude, (int)((double)timezone), sunRise, sunSet, sunRiseHour, sunSetHour, mode, (float)tilt, (float)azimuth, trackingLimit, angles);
			ISunDayInsolationIntervalItem result;

			// Global plane-of-array sum of beam, sky diffuse and ground reflection, using the
			// incidence and tilt that the tracking mode chose.
			double totalPoa = Perez(directNormal, diffuse, albedo, (float)angles[0], (float)angles[1], (float)solarAngle);
			directPlusDiffuse = InsolationUtil.Transpoa(totalPoa, (double)directNormal, angles[0]);
			// With 0 for direct normal, only sky and ground terms remain, and the ground term
			// loses the beam share of horizontal light too.
			double diffusePoa = Perez(0f, diffuse, albedo, (float)angles[0], (float)angles[1], (float)solarAngle);
			// With dn of 0, Transpoa subtracts nothing, so the diffuse value comes back as Perez
			// gave it.
			double diffuseOnly = InsolationUtil.Transpoa(diffusePoa, 0.0, angles[0]);
			// Both values are narrowed to float here and widened back to double by the item.
			result = new SundayInsolationItervalItem((float)directPlusDiffuse, (float)diffuseOnly);
			return result;
		}

		/// <summary>
		/// Day of the year, 1 on 1 January, counting 29 February in years divisible by 4 as
		/// SolarPos does.
		/// </summary>
		public static int Julian(int year, int month, int day)
		{
			// leap is 1 in years divisible by 4 and 2 otherwise: the number of days that
			// February's length falls short of 30, applied to every month after it.
			int leap = year % 4 == 0 ? 1 : 2;
			// Integer division matters. For 1 March 2001: 825/9 = 91, minus 2, plus 1, minus 30 =
			// 60. In 2000 the same date gives 61. For 1 January: 30 - 0 + 1 - 30 = 1.
			int julianDay = 275 * month / 9 - leap * ((month + 9) / 12) + day - 30;
			return julianDay;
		}

		/// <summary>
		/// Sun and surface angles for the hour that starts at hour, taken at the middle of the part
		/// of that hour between sunRise and sunSet. Fills angles with incidence, surface tilt and
		/// surface azimuth in radians (Incident2) and returns the sun's zenith in radians.
		/// </summary>
		public static unsafe double ComputerSolarAngle(int year, int month, int day, int hour, float latitude, float longitude, int timezone, float sunRise, float sunSet, int sunRiseHour, int sunSetHour, int mode, float tilt, float azimuth, float trackingLimit, double[] angles)
		{
			double start = Math.Max((double)hour, (double)sunRise);
			double end = Math.Min((double)(hour + 1), (double)sunSet);
			// Example: hour 6 with sunrise at 6.5 samples (6.5 + 7) / 2 = 6.75, so minute 45. An
			// hour wholly outside daylight, where end is not after start, falls back to its
			// middle, minute 30.
			double minute = end > start ? ((start + end) / 2.0 - (double)hour) * 60.0 : 30.0;
			// SolarPos writes eight values, and only azimuth (index 0) and zenith (index 1) are
			// read here.
			double* sunn = stackalloc double[8];
			SolarPos(year, month, day, hour, minute, (double)latitude, (double)longitude, (double)timezone, sunn);
			// Pins the managed array so Incident2 can write through a raw pointer. angles must be
			// non-null with at least three entries.
			fixed (double* angle = angles)
			{
				Incident2(mode, (double)tilt, (double)azimuth, (double)trackingLimit, sunn[1], sunn[0], angle);
			}
			return sunn[1];
		}

		/// <summary>
		/// Perez (1990) clearness-bin coefficients f11, f12, f13, f21, f22, f23, one row per bin.
		/// </summary>
		private static readonly double[,] PerezCoefficients =
		{
			{ -0.008, 0.588, -0.062, -0.060, 0.072, -0.022 },
			{ 0.130, 0.683, -0.151, -0.019, 0.066, -0.029 },
			{ 0.330, 0.487, -0.221, 0.055, -0.064, -0.026 },
			{ 0.568, 0.187, -0.295, 0.109, -0.152, -0.014 },
			{ 0.873, -0.392, -0.362, 0.226, -0.462, 0.001 },
			{ 1.132, -1.237, -0.412, 0.288, -0.823, 0.056 },
			{ 1.060, -1.600, -0.359, 0.264, -1.127, 0.131 },
			{ 0.678, -0.327, -0.250, 0.156, -1.377, 0.251 }
		};

		/// <summary>
		/// Upper bounds of the first seven clearness bins. A clearness above 6.2 falls through to
		/// the eighth coefficient row, so the row index stays within 0..7.
		/// </summary>
		private static readonly double[] PerezClearnessBins = { 1.065, 1.23, 1.5, 1.95, 2.8, 4.5, 6.2 };

		/// <summary>
		/// Insolation on the tilted plane by the Perez model: beam dn·cos(incidence), sky diffuse
		/// with its circumsolar and horizon parts, and ground reflection with albedo. dn is direct
		/// normal and df diffuse horizontal; angles are in radians. With no diffuse, or the sun lower
		/// than 2.5 degrees, the sky is taken as isotropic.
		/// </summary>
		public static double Perez(float dn, float df, float albedo, float incidence, float tilt, float zenith)
		{
			// Degrees-to-radians factor. zenith, incidence and tilt arrive in radians and are
			// compared with degree limits through it.
			double rad = 0.017453293;
			// Negative weather readings are treated as zero.
			double direct = Math.Max((double)dn, 0.0);
			double diffuse = Math.Max((double)df, 0.0);
			double cosZenith = Math.Cos(zenith);
			// Past 90 degrees of incidence the sun is behind the plane, so the cosine is floored
			// at zero for both the beam and the circumsolar ratio.
			double cosIncidence = Math.Max(Math.Cos(incidence), 0.0);
			double beam = zenith < 90.0 * rad ? direct * cosIncidence : 0.0;
			// Albedo times global horizontal (beam times cos zenith plus diffuse), weighted by (1
			// - cos tilt)/2. The weight is 0 for a flat surface and 1/2 for a vertical one.
			double ground = albedo * (direct * Math.Max(cosZenith, 0.0) + diffuse) * (1.0 - Math.Cos(tilt)) / 2.0;
			// Isotropic sky diffuse, kept when the branch below does not run.
			double sky = diffuse * (1.0 + Math.Cos(tilt)) / 2.0;
			if (diffuse > 0.0 && zenith >= 0.0 && zenith <= 87.5 * rad)
			{
				double zenithDegrees = zenith / rad;
				// The zenith gate above keeps 93.9 - zenithDegrees at 6.4 or more, so the power
				// term stays finite.
				double airMass = 1.0 / (cosZenith + 0.15 * Math.Pow(93.9 - zenithDegrees, -1.253));
				double brightness = diffuse * airMass / 1367.0;
				double kappa = 5.535E-06 * Math.Pow(zenithDegrees, 3.0);
				// Clearness grows with the beam share. With diffuse 100, direct 500 and the sun
				// overhead (kappa 0) it is 6, which is above 4.5 but not above 6.2, so the loop
				// lands on bin 6.
				double clearness = ((diffuse + direct) / diffuse + kappa) / (1.0 + kappa);
				int bin = 0;
				while (bin < PerezClearnessBins.Length && clearness > PerezClearnessBins[bin])
				{
					bin++;
				}
				// f1 is floored at zero, but f2 may stay negative.
				double f1 = Math.Max(0.0, PerezCoefficients[bin, 0] + PerezCoefficients[bin, 1] * brightness + PerezCoefficients[bin, 2] * zenith);
				double f2 = PerezCoefficients[bin, 3] + PerezCoefficients[bin, 4] * brightness + PerezCoefficients[bin, 5] * zenith;
				// Ratio of plane to horizontal cosines. cosZenith is floored at cos 85 degrees so
				// the ratio does not grow without bound for a low sun.
				double circumsolar = cosIncidence / Math.Max(Math.Cos(85.0 * rad), cosZenith);
				// Clamped so a negative f2 term cannot make sky diffuse negative.
				sky = Math.Max(0.0, diffuse * ((1.0 - f1) * (1.0 + Math.Cos(tilt)) / 2.0 + f1 * circumsolar + f2 * Math.Sin(tilt)));
			}
			return beam + sky + ground;
		}

		/// <summary>
		/// Writes eight values into sunn, which needs at least eight slots: azimuth, zenith,
		/// refracted elevation and declination in radians; sunrise and sunset in local clock hours;
		/// a distance factor; and local solar time in hours. lng is in degrees and tz in hours,
		/// both positive east.
		/// </summary>
		public static unsafe void SolarPos(int year, int month, int day, int hour, double minute, double lat, double lng, double tz, double* sunn)
		{
			double pi = 3.1415927;
			double rad = 0.017453293;
			int julianDay = Julian(year, month, day);
			// Local clock to universal time. A result below 0 or above 24 moves to the
			// neighbouring day; for example, 23:30 with tz -5 gives 28.5, which becomes 4.5 on the
			// next day number.
			double utcHour = (double)hour + minute / 60.0 - tz;
			double sunsetAngle;

			if (utcHour < 0.0)
			{
				utcHour += 24.0;
				julianDay--;
			}
			else if (utcHour > 24.0)
			{
				utcHour -= 24.0;
				julianDay++;
			}
			int yearDelta = year - 1949;
			int leapDays = yearDelta / 4;
			// Day count built from whole years since 1949, one leap day per four years, the day of
			// year and the day fraction. daysSinceEpoch measures from day 51545 of that count.
			double julianDate = 32916.5 + (double)(yearDelta * 365 + leapDays + julianDay) + utcHour / 24.0;
			double daysSinceEpoch = julianDate - 51545.0;
			double meanLongitude = 280.46 + 0.9856474 * daysSinceEpoch;
			// Reduced modulo 360 in single precision. The C# remainder keeps the sign of its
			// input, hence the fix for negatives.
			meanLongitude = (float)meanLongitude % 360f;
			if (meanLongitude < 0.0)
			{
				meanLongitude += 360.0;
			}
			double meanAnomaly = 357.528 + 0.9856003 * daysSinceEpoch;
			meanAnomaly = (float)meanAnomaly % 360f;
			if (meanAnomaly < 0.0)
			{
				meanAnomaly += 360.0;
			}
			meanAnomaly *= rad;
			double eclipticLongitude = meanLongitude + 1.915 * Math.Sin(meanAnomaly) + 0.02 * Math.Sin(2.0 * meanAnomaly);
			eclipticLongitude = (float)eclipticLongitude % 360f;
			if (eclipticLongitude < 0.0)
			{
				eclipticLongitude += 360.0;
			}
			eclipticLongitude *= rad;
			double obliquity = (23.439 - 4E-07 * daysSinceEpoch) * rad;
			double numerator = Math.Cos(obliquity) * Math.Sin(eclipticLongitude);
			double denominator = Math.Cos(eclipticLongitude);
			// Atan covers only -90..90 degrees, so the quadrant is restored from the signs. A
			// negative denominator adds pi, and a negative numerator alone adds 2 pi, leaving
			// right ascension in 0..2 pi.
			double rightAscension = Math.Atan(numerator / denominator);
			if (denominator < 0.0)
			{
				rightAscension += pi;
			}
			else if (numerator < 0.0)
			{
				rightAscension += 2.0 * pi;
			}
			double declination = Math.Asin(Math.Sin(obliquity) * Math.Sin(eclipticLongitude));
			// Sidereal time in hours for longitude 0, reduced to 0..24. It is then shifted by
			// lng/15 to local and turned into radians.
			double siderealTime = 6.697375 + 0.0657098242 * daysSinceEpoch + utcHour;
			siderealTime = (float)siderealTime % 24f;
			if (siderealTime < 0.0)
			{
				siderealTime += 24.0;
			}
			double localSiderealTime = siderealTime + lng / 15.0;
			localSiderealTime = (float)localSiderealTime % 24f;
			if (localSiderealTime < 0.0)
			{
				localSiderealTime += 24.0;
			}
			localSiderealTime = localSiderealTime * 15.0 * rad;
			// Wrapped into -pi..pi so that the sign separates morning (negative) from afternoon.
			double hourAngle = localSiderealTime - rightAscension;
			if (hourAngle < -pi)
			{
				hourAngle += 2.0 * pi;
			}
			else if (hourAngle > pi)
			{
				hourAngle -= 2.0 * pi;
			}
			lat *= rad;
			double work = Math.Sin(declination) * Math.Sin(lat) + Math.Cos(declination) * Math.Cos(lat) * Math.Cos(hourAngle);
			double elevation;
			// Rounding can push the sine slightly past ±1, where Asin returns NaN, and the clamps
			// prevent that.
			if (work > 1.0)
			{
				elevation = pi / 2.0;
			}
			else if (work < -1.0)
			{
				elevation = -pi / 2.0;
			}
			else
			{
				elevation = Math.Asin(work);
			}
			double azimuth;
			// With the sun at the zenith or nadir the azimuth has no meaning, so pi is used.
			if (Math.Cos(elevation) == 0.0)
			{
				azimuth = pi;
			}
			else
			{
				work = (Math.Sin(elevation) * Math.Sin(lat) - Math.Sin(declination)) / (Math.Cos(elevation) * Math.Cos(lat));
				if (work > 1.0)
				{
					azimuth = 0.0;
				}
				else if (work < -1.0)
				{
					azimuth = pi;
				}
				else
				{
					azimuth = Math.Acos(work);
				}
				// Morning sun goes to pi minus the angle and afternoon sun to pi plus it, giving
				// 0..2 pi. Latitude 40 and declination 0 at noon give work 1, angle 0 and azimuth
				// pi, a sun due south.
				if ((hourAngle <= 0.0 && hourAngle >= -pi) || hourAngle >= pi)
				{
					azimuth = pi - azimuth;
				}
				else
				{
					azimuth = pi + azimuth;
				}
			}
			elevation /= rad;
			double refraction;
			// Refraction in degrees is added to the geometric elevation. Below -0.56 degrees a
			// fixed 0.56 is used, and the sum is capped at 90.
			if (elevation > -0.56)
			{
				refraction = 3.51561 * (0.1594 + 0.0196 * elevation + 2E-05 * elevation * elevation) / (1.0 + 0.505 * elevation + 0.0845 * elevation * elevation);
			}
			else
			{
				refraction = 0.56;
			}
			if (elevation + refraction > 90.0)
			{
				elevation = 90.0 * rad;
			}
			else
			{
				elevation = (elevation + refraction) * rad;
			}
			// Both angles lie in 0..360 degrees, so near the wrap their difference can be off by a
			// full 24 hours. The ±0.33 checks bring it back to a small value.
			double equationOfTime = (meanLongitude - rightAscension / rad) / 15.0;
			if (equationOfTime < -0.33)
			{
				equationOfTime += 24.0;
			}
			else if (equationOfTime > 0.33)
			{
				equationOfTime -= 24.0;
			}
			// work at or above 1 means the sun stays down (angle 0, no daylight). At or below -1
			// it stays up (angle pi, a 24-hour day).
			work = -Math.Tan(lat) * Math.Tan(declination);
			if (work >= 1.0)
			{
				sunsetAngle = 0.0;
			}
			else if (work <= -1.0)
			{
				sunsetAngle = pi;
			}
			else
			{
				sunsetAngle = Math.Acos(work);
			}
			// Example: a sunset angle of 90 degrees, lng -75, tz -5 and no equation of time give
			// sunrise 12 - 6 - 0 = 6 and sunset 18. The results can fall outside 0..24, and
			// MgSunMonth clamps them.
			double sunriseTime = 12.0 - sunsetAngle / rad / 15.0 - (lng / 15.0 - tz) - equationOfTime;
			double sunsetTime = 12.0 + sunsetAngle / rad / 15.0 - (lng / 15.0 - tz) - equationOfTime;
			// distanceFactor ends as 1/r² with r taken from the mean anomaly, so it stays close to
			// 1.
			double distanceFactor = 1.00014 - 0.01671 * Math.Cos(meanAnomaly) - 0.00014 * Math.Cos(2.0 * meanAnomaly);
			distanceFactor = 1.0 / (distanceFactor * distanceFactor);
			double solarTime = (double)hour + minute / 60.0 + (lng / 15.0 - tz) + equationOfTime;
			sunn[0] = azimuth;
			// The complement of the refracted elevation, so it exceeds pi/2 when the sun is down.
			sunn[1] = 0.5 * pi - elevation;
			sunn[2] = elevation;
			sunn[3] = declination;
			sunn[4] = sunriseTime;
			sunn[5] = sunsetTime;
			sunn[6] = distanceFactor;
			sunn[7] = solarTime;
		}

		/// <summary>
		/// Mode 0 is a fixed plane, mode 1 a one-axis tracker limited to ±rlim degrees, and mode 2
		/// a two-axis tracker. zen and azm are in radians. tilt, sazm and rlim arrive in degrees
		/// and are written to angle, which needs three slots, in radians.
		/// </summary>
		public static unsafe void Incident2(int mode, double tilt, double sazm, double rlim, double zen, double azm, double* angle)
		{
			double pi = 3.1415927;
			double rad = 0.017453293;
			int trackingMode = mode;
			double incidence = default(double);
			double work;
			double rotation;
			double axisTilt;
			double axisAzimuth;

			switch (trackingMode)
			{
				case 0:
				{
					tilt *= rad;
					sazm *= rad;
					// Cosine of the angle between the sun and the plane's normal, clamped before
					// Acos because rounding can leave it just outside ±1.
					work = Math.Sin(zen) * Math.Cos(azm - sazm) * Math.Sin(tilt) + Math.Cos(zen) * Math.Cos(tilt);
					if (work < -1.0)
					{
						incidence = pi;
					}
					else if (work > 1.0)
					{
						incidence = 0.0;
					}
					else
					{
						incidence = Math.Acos(work);
					}
					break;
				}
				case 1:
				{
					axisTilt = tilt * rad;
					axisAzimuth = sazm * rad;
					rlim *= rad;

					// When the axis is within about 0.1 degree of vertical, the rotation is simply
					// the sun's azimuth relative to the axis, wrapped into -pi..pi.
					if (Math.Abs(Math.Cos(axisTilt)) < 0.001745)
					{
						if (axisAzimuth <= pi)
						{
							if (azm <= axisAzimuth + pi)
							{
								rotation = azm - axisAzimuth;
							}
							else
							{
								rotation = azm - axisAzimuth - 2.0 * pi;
							}
						}
						else if (azm >= axisAzimuth - pi)
						{
							rotation = azm - axisAzimuth;
						}
						else
						{
							rotation = azm - axisAzimuth + 2.0 * pi;
						}
					}
					else
					{
						// Tangent of the rotation. Atan yields only -pi/2..pi/2, so huge ratios
						// are set to ±pi/2 directly, and the branches below shift the result by pi
						// when the sun lies on the far side of the axis azimuth.
						work = Math.Sin(zen) * Math.Sin(azm - axisAzimuth) / (Math.Sin(zen) * Math.Cos(azm - axisAzimuth) * Math.Sin(axisTilt) + Math.Cos(zen) * Math.Cos(axisTilt));
						if (work < -99999.9)
						{
							rotation = -pi / 2.0;
						}
						else if (work > 99999.9)
						{
							rotation = pi / 2.0;
						}
						else
						{
							rotation = Math.Atan(work);
						}
						if (axisAzimuth <= pi)
						{
							if (azm > axisAzimuth && azm <= axisAzimuth + pi)
							{
								if (rotation < 0.0)
								{
									rotation = pi + rotation;
								}
							}
							else if (rotation > 0.0)
							{
								rotation -= pi;
							}
						}
						else if (azm < axisAzimuth && azm >= axisAzimuth - pi)
						{
							if (rotation > 0.0)
							{
								rotation -= pi;
							}
						}
						else if (rotation < 0.0)
						{
							rotation = pi + rotation;
						}
					}
					// Clamped to the tracker limit, so beyond it the plane stops turning and the
					// incidence grows.
					if (rotation < -rlim)
					{
						rotation = -rlim;
					}
					else if (rotation > rlim)
					{
						rotation = rlim;
					}
					// Example: a horizontal axis rotated 30 degrees gives tilt 30 degrees.
					// Sin(rotation)/Sin(tilt) is then 1, so the surface azimuth becomes the axis
					// azimuth plus 90 degrees.
					work = Math.Cos(axisTilt) * Math.Cos(rotation);
					if (work < -1.0)
					{
						tilt = pi;
					}
					else if (work > 1.0)
					{
						tilt = 0.0;
					}
					else
					{
						tilt = Math.Acos(work);
					}
					// A flat plane has no facing direction, so pi is used.
					if (tilt == 0.0)
					{
						sazm = pi;
					}
					else
					{
						work = Math.Sin(rotation) / Math.Sin(tilt);
						if (work < -1.0)
						{
							sazm = 1.5 * pi + axisAzimuth;
						}
						else if (work > 1.0)
						{
							sazm = 0.5 * pi + axisAzimuth;
						}
						else if (rotation < -0.5 * pi)
						{
							sazm = axisAzimuth - pi - Math.Asin(work);
						}
						else if (rotation > 0.5 * pi)
						{
							sazm = axisAzimuth + pi - Math.Asin(work);
						}
						else
						{
							sazm = Math.Asin(work) + axisAzimuth;
						}
						// Wraps the surface azimuth back into 0..2 pi.
						if (sazm > 2.0 * pi)
						{
							sazm -= 2.0 * pi;
						}
						else if (sazm < 0.0)
						{
							sazm += 2.0 * pi;
						}
					}
					work = Math.Sin(zen) * Math.Cos(azm - sazm) * Math.Sin(tilt) + Math.Cos(zen) * Math.Cos(tilt);
					if (work < -1.0)
					{
						incidence = pi;
					}
					else if (work > 1.0)
					{
						incidence = 0.0;
					}
					else
					{
						incidence = Math.Acos(work);
					}
					break;
				}
				case 2:
					// The plane faces the sun: tilt equals the zenith, azimuth equals the sun's,
					// and incidence is zero.
					tilt = zen;
					sazm = azm;
					incidence = 0.0;
					break;
			}
			angle[0] = incidence;
			angle[1] = tilt;
			angle[2] = sazm;
		}

		/// <summary>
		/// Between 50 and 90 degrees of incidence, a fifth-order polynomial modifier is applied to
		/// dn·cos(incidence) and the shortfall is taken off poa, floored at zero. Outside that
		/// range poa is returned unchanged.
		/// </summary>
		public static double Transpoa(double poa, double dn, double inc)
		{
			double b0 = 1.0;
			double b1 = -0.002438;
			double b2 = 0.0003103;
			double b3 = -1.246E-05;
			double b4 = 2.112E-07;
			double b5 = -1.359E-09;
			double rad = 0.017453293;
			inc /= rad;
			if (inc > 50.0 && inc < 90.0)
			{
				// Example: at 60 degrees the modifier is about 0.96, so with dn 800 about 0.04 ×
				// 800 × 0.5 ≈ 16 comes off.
				double modifier = b0 + b1 * inc + b2 * inc * inc + b3 * inc * inc * inc + b4 * inc * inc * inc * inc + b5 * inc * inc * inc * inc * inc;
				poa -= (1.0 - modifier) * dn * Math.Cos(inc * rad);
				if (poa < 0.0)
				{
					poa = 0.0;
				}
			}
			return poa;
		}
	}
}
