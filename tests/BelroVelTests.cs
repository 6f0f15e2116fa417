using System;
using System.IO;
using System.Linq;
using BelroVel;
using PvEngineInterface;
using SunYear;
using Xunit;

namespace Tests
{
	public class BelroVelTests
	{
		// A site at 40 N, 105 W, seven hours behind UTC; 21 June 2024.
		const float Lat = 40f, Lng = -105f, Tz = -7f;

		/// <summary>
		/// With a day interval of 1, Months[5].Days[20] is 21 June, since both indices count from
		/// zero.
		/// </summary>
		static ISunDay<float> June21()
		{
			int[] years = Enumerable.Repeat(2024, 12).ToArray();
			return new MgSunYear<float>(Lat, Lng, Tz, years, 1, 60).Months[5].Days[20];
		}

		static double[] Day(int mode, float diffuse)
		{
			ISunDay<float> day = June21();
			return Enumerable.Range(0, 24).Select(h => InsolationUtil.ComputeInsolation(Lng, Lat, Tz, 0, 180, 2024, 6, 21, h,
				800f, diffuse, 0.2f, day.SunRise, day.SunSet, day.SunRiseHour, day.SunSetHour, mode, 45f).DirectPlusDiffuseIncidentInsolation).ToArray();
		}

		[Fact]
		public void DayOfInsolationFollowsTheSun()
		{
			ISunDay<float> day = June21();
			Assert.Equal(4, day.SunRiseHour);
			Assert.Equal(19, day.SunSetHour);
			// Sixteen hourly intervals, one for each hour from sunrise hour 4 through sunset hour
			// 19.
			Assert.Equal(16, day.Intervals.Length);

			double[] hours = Day(0, 0f);
			for (int h = 0; h < 24; h++)
				Assert.Equal(h >= 4 && h <= 19, hours[h] > 0);
			// 105 W is the meridian of UTC−7, so solar noon is close to 12:00 and the peak falls
			// in hour 11 or 12.
			int peak = Array.IndexOf(hours, hours.Max());
			Assert.InRange(peak, 11, 12);
			// The noon zenith angle at 40 N on the solstice is about 40 − 23.4 ≈ 16.6 degrees, and
			// 800 × cos 17° ≈ 765. The accepted range is about 727 to 840.
			Assert.InRange(hours[peak], 800 * Math.Cos(17 * Math.PI / 180) * 0.95, 800 * 1.05);
		}

		[Fact]
		public void TrackingGetsMoreThanFixed()
		{
			double fixedDay = Day(0, 100f).Sum(), oneAxis = Day(1, 100f).Sum(), twoAxis = Day(2, 100f).Sum();
			// The one-axis tracker must collect at least 20% more over the day than the fixed
			// surface.
			Assert.True(oneAxis > fixedDay * 1.2);
			Assert.True(twoAxis > oneAxis);
		}

		[Fact]
		public void InsolationSplitsDiffuseFromDirect()
		{
			// Diffuse only sees no beam; an overcast sky gives the same either way.
			var item = InsolationUtil.ComputeInsolation(Lng, Lat, Tz, 30, 180, 2024, 6, 21, 11, 800f, 100f, 0.2f, 4.6f, 19.5f, 4, 19, 0, 0f);
			Assert.InRange(item.DiffuseIncidentInsolation, 50, 150);
			Assert.True(item.DirectPlusDiffuseIncidentInsolation > item.DiffuseIncidentInsolation + 600);
			var overcast = InsolationUtil.ComputeInsolation(Lng, Lat, Tz, 30, 180, 2024, 6, 21, 11, 0f, 100f, 0.2f, 4.6f, 19.5f, 4, 19, 0, 0f);
			Assert.Equal(overcast.DiffuseIncidentInsolation, overcast.DirectPlusDiffuseIncidentInsolation, 3);
		}

		[Fact]
		public void DcToAcBranches()
		{
			var e = new PvSimulatorEngine();
			Assert.Equal(0, e.DcToAc(1000, 0.91, 0));
			Assert.Equal(0, e.DcToAc(1000, 0.91, 0.5));
			// 54.95 and 549.5 are 5% and 50% of 1000 / 0.91 ≈ 1099. An input of 5000 is capped at
			// the 1000 rating.
			Assert.Equal(22.42, e.DcToAc(1000, 0.91, 54.95), 2);
			Assert.Equal(506, e.DcToAc(1000, 0.91, 549.5), 0);
			Assert.Equal(1000, e.DcToAc(1000, 0.91, 5000));
		}

		[Fact]
		public void DcPowrBranches()
		{
			var e = new PvSimulatorEngine();
			// 180 = 200 × (1 − 0.1) at 1000 and 25. At 45, which is 20 degrees hotter, the result
			// is 180 × (1 − 0.005 × 20) = 162.
			Assert.Equal(180, e.DcPowr(25, 200, -0.005, 0.1, 1000, 25), 6);
			Assert.Equal(162, e.DcPowr(25, 200, -0.005, 0.1, 1000, 45), 6);
			// At 100, a tenth of 1000, the linear share would be 18; the expected 14.4 is 80% of
			// that.
			Assert.Equal(14.4, e.DcPowr(25, 200, -0.005, 0.1, 100, 25), 6);
			// The result must not jump between the two sides of 125.
			Assert.Equal(e.DcPowr(25, 200, 0, 0, 125.0001, 25), e.DcPowr(25, 200, 0, 0, 125, 25), 3);
			Assert.Equal(0, e.DcPowr(25, 200, -0.005, 0.1, 0.05, 25));
		}

		[Fact]
		public unsafe void CellTempBranches()
		{
			var e = new PvSimulatorEngine();
			double dtime = 1, suno = 0, tmodo = 293.15;
			// 320.15 K is 47 C and 293.15 K is 20 C. With zero irradiance the call returns 999 and
			// leaves tmodo as it was.
			Assert.Equal(999, e.CellTemp(320.15, 9.144, 0, 20, 1, &dtime, &suno, &tmodo));
			Assert.Equal(293.15, tmodo);
			// At NOCT conditions the module settles at its NOCT (47 C); strong wind cools it.
			for (int i = 0; i < 3; i++)
				e.CellTemp(320.15, 9.144, 800, 20, 1, &dtime, &suno, &tmodo);
			Assert.Equal(47, tmodo - 273.15, 1);
			// suno ends up holding 83% of the 800 passed in.
			Assert.Equal(800 * 0.83, suno, 6);
			double windy = e.CellTemp(320.15, 9.144, 800, 20, 10, &dtime, &suno, &tmodo);
			Assert.InRange(windy, 20, 40);
		}

		[Fact]
		public void SunYearCountsDaysOfLeapYears()
		{
			int[] leap = Enumerable.Repeat(2024, 12).ToArray();
			int[] common = Enumerable.Repeat(2023, 12).ToArray();
			// 2024 is a leap year and 2023 is not. Without a year list, February has 28 days.
			Assert.Equal(29, new MgSunYear<float>(Lat, Lng, Tz, leap, 1, 60).Months[1].Days.Length);
			Assert.Equal(28, new MgSunYear<float>(Lat, Lng, Tz, common, 1, 60).Months[1].Days.Length);
			Assert.Equal(28, new MgSunYear<float>(Lat, Lng, Tz, 1, 60).Months[1].Days.Length);
			var feb = new MgSunYear<float>(Lat, Lng, Tz, leap, 4, 60).Months[1];
			// With 4-day intervals, 29 = 7 × 4 + 1 gives seven intervals and one day left over.
			// The last interval (index 6) takes that day, so it covers 5.
			Assert.Equal(7, feb.Days.Length);
			Assert.Equal(1, feb.LeftOverDays);
			Assert.Equal(5, feb.GetTotalDaysInDayInterval(6));
			Assert.Equal(31, SunYearUtil.DaysInMonth(SunYearUtil.Months.December));
			// Day of the year: 1 March is day 61 in a leap year, 60 otherwise.
			Assert.Equal(61, InsolationUtil.Julian(2024, 3, 1));
			Assert.Equal(60, InsolationUtil.Julian(2023, 3, 1));
			// 31 December of a common year is day 365.
			Assert.Equal(365, InsolationUtil.Julian(2023, 12, 31));
		}

		[Fact]
		public void SessionAndSkylineFromSessionFolder()
		{
			// Each run gets its own folder so that runs share no files; the finally block deletes
			// it.
			string dir = Path.Combine(Path.GetTempPath(), "BelroVelTests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				File.WriteAllText(Path.Combine(dir, "Session.txt"), "Note=Test roof\nLatitude=40\nLongitude=-105\nTimeZone=-7\nMagDec=8.5\n");
				File.WriteAllText(Path.Combine(dir, "South_Design.xml"), "<Design />");
				// The east half of the horizon stands 60 degrees high, the west half is open.
				File.WriteAllText(Path.Combine(dir, "roof.sky"),
					"Note=chimney\nDisplayBmp=roof.bmp\nAzimuth=180\nTilt=25\nTrackingMode=1\nTrackingLimit=45\nAnnualSolarAccess=71.5\nHorizon=60 60 60 60 0 0 0 0\n");

				using (var session = new MgSession("Home", dir))
				{
					Assert.Equal("Home", session.Name);
					Assert.Equal("Test roof", session.Note);
					Assert.Equal(-7f, session.TimeZone);
					Assert.Equal(8.5f, session.MagDec);
					// Session.txt gives no best tilt, so it reads as 0.
					Assert.Equal(0f, session.BestTilt);
					Assert.Equal(new[] { "South_Design.xml" }, session.GetScenarioFileNames());
					Assert.Equal(new[] { "roof.sky" }, session.GetSkylineFileNames());

					using (MgSkyline skyline = session.OpenSkyline("roof"))
					{
						Assert.Equal("chimney", skyline.Note);
						Assert.Equal("roof.bmp", skyline.DisplayBmpName);
						Assert.Equal(71.5f, skyline.AnnaulSolarAccess);
						Assert.Equal(180f, skyline.Azimuth);
						Assert.Equal(25f, skyline.Tilt);
						Assert.Equal(1, skyline.TrackingMode);
						Assert.Equal(45f, skyline.TrackingLimit);

						// June, days 21-24: the morning sun is behind the horizon, noon and afternoon are open.
						ISunDay<float> day = skyline.GetHourlyShading().Months[5].Days[5];
						// Days[5] with 4-day intervals covers days 21–24. Intervals are indexed
						// from the sunrise hour, so hour 7 is at index 7 − 4.
						Assert.Equal(4, day.SunRiseHour);
						Assert.Equal(0f, day.Intervals[7 - 4]);
						Assert.Equal(1f, day.Intervals[12 - 4]);
						Assert.Equal(1f, day.Intervals[16 - 4]);
					}
					// The .sky extension may be given or left out.
					using (MgSkyline skyline = session.OpenSkyline("roof.sky"))
						Assert.Equal(25f, skyline.Tilt);
				}
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void LastIntervalOfTheDayReadsToTheDaysLastSample()
		{
			string dir = Path.Combine(Path.GetTempPath(), "BelroVelTests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				File.WriteAllText(Path.Combine(dir, "Session.txt"), "Latitude=80\nLongitude=0\nTimeZone=0\n");
				// Midnight sun; only the horizon due north (356 to 0 degrees) stands 60 degrees high.
				string[] horizon = Enumerable.Range(0, 360).Select(a => a >= 356 || a == 0 ? "60" : "0").ToArray();
				File.WriteAllText(Path.Combine(dir, "north.sky"), "Horizon=" + string.Join(" ", horizon) + "\n");

				using (var session = new MgSession("Arctic", dir))
				using (MgSkyline skyline = session.OpenSkyline("north"))
				{
					ISunDay<float> day = skyline.GetHourlyShading().Months[5].Days[5];
					// At 80 N in June the sun never sets, so every one of the 24 hours has an
					// interval.
					Assert.Equal(24, day.Intervals.Length);
					// The last hour's four samples: the day's last one lies behind the northern horizon.
					Assert.Equal(0.75f, day.Intervals[23]);
				}
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}
	}
}
