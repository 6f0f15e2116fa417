/*
 * Describes a weather station read from a catalogue XML element: its name, source, coordinates and
 * the relative path to its data. The XML constructor also decides whether the station's data
 * resides locally by looking for a zip archive beside the resolved path. Display names come from
 * the stored name through LocalizedNameSplit, and Name falls back to the raw stored value.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using System.Windows;
using ManagedLocale;

namespace ManagedCore.Weather.WeatherDataModels {
	public class Station {
		/// <summary>
		/// Group 1 is an optional prefix before the last '|' and group 2 is the rest; 'A|B' gives
		/// 'A' and 'B', while plain 'B' leaves group 1 unmatched.
		/// </summary>
		private static readonly Regex LocalizedNameSplit = new Regex(@"^(?:(.+)\|)?(.+)");

		private string _name;
		private Uri _realtivePath;
		private string _source;
		private double _longitude;
		private double _latitude;
		private bool _residesLocally;

		public Station(XElement xElement) {
			// Invariant culture makes a coordinate such as '12.5' parse the same under any user
			// locale.
			var formatInfo = CultureInfo.InvariantCulture.NumberFormat;

			// Name, Source, Longitude and Latitude attributes must all be present on the element.
			var attribute = xElement.Attribute("Name");
			Name = attribute.Value;
			
			attribute = xElement.Attribute("Source");
			Source = attribute.Value;

			attribute = xElement.Attribute("Longitude");
			Longitude = Double.Parse(attribute.Value, formatInfo);

			attribute = xElement.Attribute("Latitude");
			Latitude = Double.Parse(attribute.Value, formatInfo);

			// The element's text content is the data path relative to WeatherManager.LocalUri.
			RealtivePath = new Uri(xElement.Value, UriKind.Relative);

			Uri uri;
			Uri.TryCreate(WeatherManager.LocalUri, RealtivePath, out uri);
			// For a resolved path 'dir/abc.epw', this checks whether 'dir/abc.zip' exists.
			ResidesLocally = System.IO.File.Exists(System.IO.Path.GetDirectoryName(uri.LocalPath) + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileNameWithoutExtension(uri.LocalPath) + ".zip");
		}

		public Station() {
		}

		public Uri RealtivePath {
			get {
				return _realtivePath;
			}
			private set {
				_realtivePath = value;
			}
		}

		public string Source {
			get {
				return _source;
			}
			set {
				_source = value;
			}
		}
		public double Longitude {
			get {
				return _longitude;
			}
			set {
				_longitude = value;
			}
		}
		public double Latitude {
			get {
				return _latitude;
			}
			set {
				_latitude = value;
			}
		}

		public string SortName {
			get {
				if (Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName == "en") {
					Match match = LocalizedNameSplit.Match(_name);
					if (match.Groups.Count == 4) {
						return match.Groups[3].Value;
					}
				}

				return Name;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		private string GetLocalizedStationName() {
			Match match = LocalizedNameSplit.Match(_name);
			if (match.Groups.Count == 4) {
				if (Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName == "en") {
					return "uiWeatherStationName_IndexStation:" + match.Groups[3].Value;
				}
				else {
					return match.Groups[2].Value;
				}
			}
			return null;
		}

		public string FullName {
			get {
				return _name;
			}
		}

		public string Name {
			get {
				// When GetLocalizedStationName gives null or empty, the stored name is returned
				// unchanged.
				var t = GetLocalizedStationName();
				if (!string.IsNullOrEmpty(t))
					return t;

				return _name; 
			}
			set {
				_name = value;
			}
		}

		public bool ResidesLocally {
			get {
				return _residesLocally;
			}
			set {
				_residesLocally = value;
			}
		}
	}
}
