/*
 * Holds fixed-length arrays of bitmap encoders for result charts, layout views and their legends,
 * replaceable through the properties, and saves any encoder into a new memory stream.
 */
using System.IO;
using System.Windows.Media.Imaging;

namespace ManagedCore
{
	public class ScreenShotManager
	{
		private BitmapEncoder[] resultCharts;
		private BitmapEncoder[] layoutViewLegends;
		private BitmapEncoder[] layoutViews;
		public ScreenShotManager()
		{
			resultCharts = new BitmapEncoder[11];
			layoutViews = new BitmapEncoder[10]; // Size it to the number of supported layouts
			layoutViewLegends = new BitmapEncoder[10]; // Size it to the number of supported layouts
		}

		public BitmapEncoder[] ResultCharts
		{
			get { return resultCharts; }
			set { resultCharts = value; }
		}

		public BitmapEncoder[] LayoutViews
		{
			get { return layoutViews; }
			set { layoutViews = value; }
		}

		public BitmapEncoder[] LayoutViewLegends
		{
			get { return layoutViewLegends; }
			set { layoutViewLegends = value; }
		}

		public static Stream ToStream(BitmapEncoder enc)
		{
			Stream bmpStream = new MemoryStream();
			// Save leaves the stream positioned at its end, so a reader must seek to zero first.
			enc.Save(bmpStream);
			return bmpStream;
		}
	}
}
