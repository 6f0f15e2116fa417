/*
 * Static helpers for WPF interfaces: pumping the dispatcher, walking visual trees, geometry tests,
 * HSL colour conversion, coordinate formatting, directory search and numeric truncation. The
 * methods share no state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace ManagedCore
{
	public class Utility
	{
		public const int MAX_WINDOWS_PATH_FILE_LENGTH = 260;
		public static void DoEvents()
		{
			// Invoke waits until the dispatcher runs the empty action at Background priority,
			// which happens only after pending higher-priority work such as rendering and input.
			Dispatcher currentDispatcher = Dispatcher.CurrentDispatcher;
			                          		DispatcherPriority invokerPriority = DispatcherPriority.Background;
			                          		Action action = delegate { };
			                          		currentDispatcher.Invoke(invokerPriority, action);
		}

		public static bool IsRectangle(double x1, double y1, double x2, double y2, double x3, double y3, double x4,
									   double y4)
		{
			// Tests that all four points lie equally far from their centroid, comparing squared
			// distances exactly. For (0,0),(2,0),(2,1),(0,1) the centroid is (1,0.5) and each
			// squared distance is 1.25, so the result is true.
			double x0 = (x1 + x2 + x3 + x4)/4;
			double y0 = (y1 + y2 + y3 + y4)/4;

			// Mean distance from mean
			double m12 = (x0 - x1)*(x0 - x1) + (y0 - y1)*(y0 - y1);
			double m22 = (x0 - x2)*(x0 - x2) + (y0 - y2)*(y0 - y2);
			double m32 = (x0 - x3)*(x0 - x3) + (y0 - y3)*(y0 - y3);
			double m42 = (x0 - x4)*(x0 - x4) + (y0 - y4)*(y0 - y4);

			return m12 == m22 && m12 == m32 && m12 == m42;
		}

		// Utility function that calculates the distance between 2 points
		public static double GetDistance(Point point1, Point point2)
		{
			double dx = point2.X - point1.X;
			double dy = point2.Y - point1.Y;
			return Math.Sqrt(dx*dx + dy*dy);
		}

		public static T TryFindParent<T>(DependencyObject child) where T : DependencyObject
		{
			// Climbs one parent per recursion and returns the nearest ancestor of type T, never
			// the child itself; null once the root is passed.
			if (null == child) return null;
			//get parent item
			DependencyObject parentObject = VisualTreeHelper.GetParent(child);

			//we've reached the end of the tree
			if (null == parentObject) return null;

			//check if the parent matches the type we're looking for
			T parent = parentObject as T;
			if (null != parent) return parent;
			return TryFindParent<T>(parentObject);
		}


		public static bool IsEven(int intValue)
		{
			// The low bit is clear for even numbers, negative ones included, in two's complement.
			return (intValue & 1) == 0;
		}

		/// <summary>
		/// Returns true if the given number is odd.
		/// </summary>
		/// <param name="intValue">The number to test.</param>
		public static bool IsOdd(int intValue)
		{
			return (intValue & 1) == 1;
		}

		/// <summary>
		/// Formats latitudes
		/// </summary>
		public static string ConvertLatitudeDirection(float latitude)
		{
			char direction = 'N';

			if (latitude < 0) direction = 'S';

			// For -33.86 this gives "33.9S"; rounding comes from f1 in the current culture, and
			// the outer pattern has no effect on the already formatted string.
			return string.Format("{0:0.0}{1}", Math.Abs(latitude).ToString("f1"), direction);
		}

		/// <summary>
		/// Formats longitudes
		/// </summary>
		public static string ConvertLongitudeDirection(float longitude)
		{
			char direction = 'E';

			if (longitude < 0) direction = 'W';

			// Same rule with E and W; zero counts as east.
			return string.Format("{0:0.0}{1}", Math.Abs(longitude).ToString("f1"), direction);
		}

		public static string GetDirectoryWithNameOf(string targetName, string root)
		{
			// Each child directory is compared by name, then searched in full before its next
			// sibling, so the first match in that order wins; an empty string means not found.
			try
			{
				string[] dirs = Directory.GetDirectories(root);

				foreach (string dir in dirs)
				{
					if (Path.GetFileName(dir) == targetName) return dir;
					string result = GetDirectoryWithNameOf(targetName, dir);
					if (result != string.Empty) return result;
				}
			}
			catch
			{
				// A failure listing a directory ends only that subtree's search, and the caller
				// carries on with its next sibling.
				return string.Empty;
			}

			return string.Empty;
		}

		public static FrameworkElement FindByName(string name, FrameworkElement root)
		{
			// An explicit stack gives a depth-first search without recursion; the last child
			// pushed is visited first, and non-FrameworkElement children are skipped with
			// everything beneath them.
			Stack<FrameworkElement> tree = new Stack<FrameworkElement>();
			tree.Push(root);

			while (tree.Count > 0)
			{
				FrameworkElement current = tree.Pop();
				if (current.Name == name)
					return current;

				int count = VisualTreeHelper.GetChildrenCount(current);
				for (int i = 0; i < count; ++i)
				{
					DependencyObject child = VisualTreeHelper.GetChild(current, i);
					if (child is FrameworkElement)
						tree.Push((FrameworkElement) child);
				}
			}
			return null;
		}

		public static Color Hsl2Rgb(double h, double sl, double l)
		{
			// Expects h, sl and l in 0..1. For h 0, sl 1, l 0.5: v is 1, min 0, sextant 0, fract
			// 0, giving pure red (255,0,0).
			Color col = new Color {A = 255};

			double v = (l <= 0.5) ? (l*(1.0 + sl)) : (l + sl - l*sl);
			if (v <= 0)
			{
				col.R = Convert.ToByte(col.G = col.B = Convert.ToByte(l*255.0));
				return col;
			}

			double min = l + l - v;
			double sv = (v - min)/v;
			h *= 6.0;
			// The integer part picks one of six hue sectors and fract is the position within it; h
			// of 1 or more lands in the default grey.
			int sextant = (int) h;
			double fract = h - sextant;
			double vsf = v*sv*fract;
			double mid1 = min + vsf;
			double mid2 = v - vsf;

			switch (sextant)
			{
				case 0:
					col.R = Convert.ToByte(v*255.0);
					col.G = Convert.ToByte(mid1*255.0);
					col.B = Convert.ToByte(min*255.0);
					break;
				case 1:
					col.R = Convert.ToByte(mid2*255.0);
					col.G = Convert.ToByte(v*255.0);
					col.B = Convert.ToByte(min*255.0);
					break;
				case 2:
					col.R = Convert.ToByte(min*255.0);
					col.G = Convert.ToByte(v*255.0);
					col.B = Convert.ToByte(mid1*255.0);
					break;
				case 3:
					col.R = Convert.ToByte(min*255.0);
					col.G = Convert.ToByte(mid2*255.0);
					col.B = Convert.ToByte(v*255.0);
					break;
				case 4:
					col.R = Convert.ToByte(mid1*255.0);
					col.G = Convert.ToByte(min*255.0);
					col.B = Convert.ToByte(v*255.0);
					break;
				case 5:
					col.R = Convert.ToByte(v*255.0);
					col.G = Convert.ToByte(min*255.0);
					col.B = Convert.ToByte(mid2*255.0);
					break;
				default:
					col.R = col.G = col.B = Convert.ToByte(l*255.0);
					break;
			}

			return col;
		}

		public static void HslToRgb(double h, double s, double l, out double r, out double g, out double b)
		{
			double temp1;
			// Expects h in degrees and s, l in 0..1, and outputs unrounded channels in 0..255. For
			// h 120, s 1, l 0.5: temp1 1, temp2 0, hueR 2/3, hueG 1/3, hueB 0, giving (0,255,0).
			if (l < 0.5) temp1 = l*(1.0 + s);
			else temp1 = (l + s) - (s*l);
			double temp2 = 2.0*l - temp1;

			h = h/360;
			double hueR = h + (1.0/3.0);
			double hueG = h;
			double hueB = h - (1.0/3.0);

			if (hueR < 0.0) hueR += 1.0;
			if (hueR > 1.0) hueR -= 1.0;
			if (hueG < 0.0) hueG += 1.0;
			if (hueG > 1.0) hueG -= 1.0;
			if (hueB < 0.0) hueB += 1.0;
			if (hueB > 1.0) hueB -= 1.0;

			if (hueR < (1.0/6.0)) r = temp2 + (temp1 - temp2)*6.0*hueR;
			else if (hueR < 0.5) r = temp1;
			else if (hueR < (2.0/3.0)) r = temp2 + (temp1 - temp2)*6.0*((2.0/3.0) - hueR);
			else
				r = temp2;

			if (hueG < (1.0/6.0)) g = temp2 + (temp1 - temp2)*6.0*hueG;
			else if (hueG < 0.5) g = temp1;
			else if (hueG < (2.0/3.0)) g = temp2 + (temp1 - temp2)*6.0*((2.0/3.0) - hueG);
			else
				g = temp2;

			if (hueB < (1.0/6.0)) b = temp2 + (temp1 - temp2)*6.0*hueB;
			else if (hueB < 0.5) b = temp1;
			else if (hueB < (2.0/3.0)) b = temp2 + (temp1 - temp2)*6.0*((2.0/3.0) - hueB);
			else
				b = temp2;

			r = r*255.0;
			g = g*255.0;
			b = b*255.0;
		}

		public static bool HasCDRom()
		{
			bool hasCD = false;
			foreach (DriveInfo drive in DriveInfo.GetDrives())
			{
				if (drive.DriveType == DriveType.CDRom)
				{
					hasCD = true;
					break;
				}
			}
			return hasCD;
		}

		public static Dictionary<char, char> FindInvalidCharsInFileName(string fileName)
		{
			// The dictionary acts as a set, each invalid character stored once as both key and
			// value; "a/b/c" yields a single '/' entry.
			Dictionary<char, char> invalidCharMap = new Dictionary<char, char>();

			char[] strArray = fileName.ToCharArray();
			char[] invalidFileNameChars = Path.GetInvalidFileNameChars();

			foreach (char ch1 in strArray)
			{
				foreach (char ch in invalidFileNameChars)
				{
					if (ch1 == ch && !invalidCharMap.ContainsKey(ch1))
					{
						invalidCharMap.Add(ch1, ch1);
					}
				}
			}
			return invalidCharMap;
		}

		public static double Truncate(double value, int numDigitsToPreserve)
		{
			// Scales, drops the fraction toward zero and scales back: Truncate(2.789, 2) goes
			// 278.9, 278, 2.78, and -2.789 gives -2.78.
			double truncateFactor = Math.Pow(10, numDigitsToPreserve);
			double result = Math.Truncate(value*truncateFactor)/truncateFactor;
			return result;
		}
	}
}
