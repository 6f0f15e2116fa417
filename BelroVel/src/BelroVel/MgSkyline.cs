/*
 * Wraps a native skyline handle and turns its shading data into a year of hourly values.
 * GetHourlyShading builds the MgSunYear grid from the skyline's location and has the native side
 * compute shading. It then walks months and days in step with the native ones, filling each
 * interval from a window of native samples. The other properties read single values, and Dispose
 * frees the handle once.
 */
using System;
using SunYear;

namespace BelroVel
{
	public partial class MgSkyline : IDisposable
	{
		private unsafe NativeSkyline* mNative;

		public unsafe MgSkyline(NativeSkyline* cnative)
		{
			mNative = cnative;
		}

		private void Destroy()
		{
			ReleaseNative();
		}

		private unsafe void ReleaseNative()
		{
			if (mNative != null)
			{
				NativeModule.FreeMemory(mNative);
				mNative = null;
			}
		}

		public unsafe MgSunYear<float> GetHourlyShading()
		{
			int sampleIndex;
			NativeSunDay* nativeDay;
			ISunDay<float> sunDay = null;
			int intervalIndex;
			int dayIndex;
			int monthIndex;
			MgSunYear<float> result = null;
			int count;
			NativeLocation* location;
			ISunMonth<float> sunMonth = null;
			location = NativeModule.GetSunYearLocation(NativeModule.GetSkylineSunYear(mNative));
			// Latitude is at offset 0, longitude at 4 and time zone at 40 of the location block.
			// Slots of 4 days with 60-minute intervals give each day one interval per hour from
			// the sunrise hour to the sunset hour.
			result = new MgSunYear<float>(*(float*)location, *(float*)((byte*)location + 4), *(float*)((byte*)location + 40), 4, 60);
			// Must run before the loop reads the per-day shading.
			NativeModule.ComputeSkylineShading(mNative);
			for (monthIndex = 0; monthIndex < result.Months.Length; monthIndex++)
			{
				sunMonth = result.Months[monthIndex];
				NativeSunMonth* nativeMonth = NativeModule.GetSunYearMonth(NativeModule.GetSkylineSunYear(mNative), monthIndex);
				for (dayIndex = 0; dayIndex < sunMonth.Days.Length; dayIndex++)
				{
					sunDay = sunMonth.Days[dayIndex];
					nativeDay = NativeModule.GetSunMonthDay(nativeMonth, dayIndex);
					// Days on which the sun does not rise have no intervals and are skipped.
					if (sunDay.Intervals.Length == 0)
					{
						continue;
					}
					if (sunDay.Intervals.Length > 1)
					{
						// Windows are 4 samples wide and start 2 samples before each advanced
						// index. With a sunrise index of 10 and three intervals, the first takes
						// samples 0..11, the second 12..15 and the last 16 to the end.
						sampleIndex = NativeModule.GetSunDayIndex(nativeDay, sunDay.SunRise);
						intervalIndex = 0;
						sunDay.Intervals[intervalIndex] = NativeModule.GetSunDayShading(nativeDay, 0, sampleIndex + 2);
						intervalIndex++;
						while (intervalIndex < sunDay.Intervals.Length - 1)
						{
							sampleIndex += 4;
							sunDay.Intervals[intervalIndex] = NativeModule.GetSunDayShading(nativeDay, sampleIndex - 2, 4);
							intervalIndex++;
						}
						sampleIndex += 4;
						int lastStart = sampleIndex - 2;
						// The last interval starts where the previous window ended and runs to the
						// end of the day's samples.
						count = NativeModule.GetSunDayCount(nativeDay) - lastStart;
						sunDay.Intervals[intervalIndex] = NativeModule.GetSunDayShading(nativeDay, lastStart, count);
					}
					else
					{
						// With a single interval, all of the day's samples go into it.
						sunDay.Intervals[0] = NativeModule.GetSunDayShading(nativeDay, 0, NativeModule.GetSunDayCount(nativeDay));
					}
				}
			}
			return result;
		}

		public unsafe string Note
		{
			get
			{
				string result = new string(NativeModule.GetSkylineNote(mNative));
				return result;
			}
		}

		public unsafe string DisplayBmpName
		{
			get
			{
				string result = new string(NativeModule.GetSkylineDisplayBmp(mNative));
				return result;
			}
		}

		public unsafe float AnnaulSolarAccess
		{
			get
			{
				float result = NativeModule.GetSkylineAnnualSolarAccess(mNative);
				return result;
			}
		}

		public unsafe float Azimuth
		{
			get
			{
				float result = NativeModule.GetSkylineAzimuth(mNative);
				return result;
			}
		}

		public unsafe float Tilt
		{
			get
			{
				float result = NativeModule.GetSkylineTilt(mNative);
				return result;
			}
		}

		public unsafe float TrackingLimit
		{
			get
			{
				float result = NativeModule.GetSkylineTrackingLimit(mNative);
				return result;
			}
		}

		public unsafe int TrackingMode
		{
			get
			{
				int result = (int)NativeModule.GetSkylineTrackingMode(mNative);
				return result;
			}
		}

		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.Destroy();
			}
			else
			{
				ReleaseNative();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
