/*
 * Turns a PV module orientation into a preview rotation angle in degrees: null and Portrait give
 * 0, and any other orientation gives 90. Only one direction is supported, and ConvertBack returns
 * null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using static ManagedCore.PvModule;

namespace ManagedGui
{
	[ValueConversion(typeof(PvModuleOrientation), typeof(double))]
	public class PreviewPvModOrientationToRotateAngleConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null)
				return 0.0;
			PvModuleOrientation orientation = (PvModuleOrientation)value;
			return (orientation == PvModuleOrientation.Portrait) ? 0.0 : 90.0;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null; //there is no two-way projection
		}
	}
}
