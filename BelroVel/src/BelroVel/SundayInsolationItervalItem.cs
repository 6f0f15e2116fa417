/*
 * Holds one interval's two insolation values, direct plus diffuse and diffuse alone, set once in
 * the constructor.
 */
using PvEngineInterface;

namespace BelroVel
{
	public class SundayInsolationItervalItem : ISunDayInsolationIntervalItem
	{
		private double mDirectPlusDiffuseIncidentInsolation;

		private double mDiffuseIncidentInsolation;

		/// <summary>
		/// The values arrive as float and are stored and returned as double.
		/// </summary>
		public SundayInsolationItervalItem(float directPlusDiffuseIncidentInsolation, float diffuseIncidentInsolation)
		{
			mDirectPlusDiffuseIncidentInsolation = (double)directPlusDiffuseIncidentInsolation;
			mDiffuseIncidentInsolation = (double)diffuseIncidentInsolation;
		}

		public virtual double DirectPlusDiffuseIncidentInsolation
		{
			get
			{
				double result = mDirectPlusDiffuseIncidentInsolation;
				return result;
			}
		}

		public virtual double DiffuseIncidentInsolation
		{
			get
			{
				double result = mDiffuseIncidentInsolation;
				return result;
			}
		}
	}
}
