/*
 * Holds one representative day of a month grid: sunrise and sunset as fractional hours, their
 * whole hours, and a zero-filled array of per-interval values. Callers fill the array through
 * Intervals.
 */
using System;

namespace BelroVel
{
	public class MgSunDay<T> : SunYear.ISunDay<T>
	{
		private float mSunRise;

		private float mSunSet;

		private int mSunRiseHour;

		private int mSunSetHour;

		private T[] mItems;

		public virtual float SunRise
		{
			get
			{
				float result = mSunRise;
				return result;
			}
		}

		public virtual float SunSet
		{
			get
			{
				float result = mSunSet;
				return result;
			}
		}

		public virtual int SunRiseHour
		{
			get
			{
				int result = mSunRiseHour;
				return result;
			}
		}

		public virtual int SunSetHour
		{
			get
			{
				int result = mSunSetHour;
				return result;
			}
		}

		public virtual T[] Intervals
		{
			get
			{
				T[] result = mItems;
				return result;
			}
		}

		public unsafe MgSunDay(float sunRise, float sunSet, int sunRiseHour, int sunSetHour, int countIntervals)
		{
			mSunRise = sunRise;
			mSunSet = sunSet;
			mSunRiseHour = sunRiseHour;
			mSunSetHour = sunSetHour;
			mItems = new T[countIntervals];
			Array.Clear(mItems, 0, mItems.Length);
		}

		/// <summary>
		/// Treats each interval as one hour. sunRise 6.5 with 12 intervals gives sunset 18.5,
		/// sunrise hour 6 and sunset hour 18.
		/// </summary>
		public MgSunDay(float sunRise, int countIntervals)
		{
			mSunRise = sunRise;
			mSunSet = (float)((double)sunRise + (double)(float)countIntervals);
			mSunRiseHour = (int)sunRise;
			mSunSetHour = (int)sunRise + countIntervals;
			mItems = new T[countIntervals];
			Array.Clear(mItems, 0, mItems.Length);
		}
	}
}
