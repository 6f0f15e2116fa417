/*
 * Maps an azimuth to 180 minus it, adding 360 when negative: 200 gives 340.
 */
using System.Windows;
using System.Windows.Media.Media3D;

namespace ManagedCore
{
	public class CoordinateSpace
	{
		public static double AzimuthToYAxisAngle(double azimuth)
		{
			double angleFromAxis = 90 - azimuth + 90;

			if (angleFromAxis < 0) angleFromAxis += 360;

			return angleFromAxis;
		}
	}
}
