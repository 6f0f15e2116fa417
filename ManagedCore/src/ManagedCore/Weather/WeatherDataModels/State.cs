using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.Windows;
using System.Text.RegularExpressions;
using Reversible;
using ManagedLocale;

namespace ManagedCore.Weather.WeatherDataModels {
	public class State {
		/// <summary>
		/// The pattern always has two capture groups, so a match always reports three groups; the
		/// first is empty when the name has no "|".
		/// </summary>
		private static readonly Regex LocalizedNameSplit = new Regex(@"^(?:(.+)\|)?(.+)");

		private readonly List<Station> _stations;

		/// <summary>
		/// Requires a Name attribute. Stations are found at any depth under the element, not only
		/// as direct children.
		/// </summary>
		public State(XElement xElement, bool ignoreNoneLocalStations) {
			_stations = new List<Station>();

			var name = xElement.Attribute(@"Name");
			Name = name.Value;

			var allStationsElements = xElement.Descendants("Station");
			IEnumerable<Station> stationElements = allStationsElements.Select(u => new Station(u));
			_stations.AddRange(stationElements);

			// When set, stations whose zip file is absent from the local weather folder are
			// dropped and never exposed.
			if (ignoreNoneLocalStations) {
				var localStationList = new List<Station>();
				foreach (var station in Stations) {
					if (station.ResidesLocally)
						localStationList.Add(station);
				}
				_stations = localStationList;
			}
		}

		public List<Station> Stations  {
			get {
				return _stations;
			}
		}

		public string Name { get; set; }

		/// <summary>
		/// For English the part after "|" is used for sorting; other languages sort by the full
		/// localized string.
		/// </summary>
		public string SortName {
			get {
				string safeName = Locale.LoadString("uiWeatherStateName: " + Name);

				// Safe name should never use the "Untranslated" marker, since the
				// entire purpose is to use a multi-language capable version even
				// in languages for which we only have an English version.
				if (safeName.StartsWith("Untranslated")) return Name;

				if (Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName == "en") {
					Match match = LocalizedNameSplit.Match(safeName);
					if (match.Groups.Count == 3) {
						return match.Groups[2].Value;
					}
				}

				return safeName;
			}
		}
		/// <summary>
		/// For English the part before "|" is shown; the full localized string is shown when it holds
		/// no "|".
		/// </summary>
		public string LocalizedName {
			get {
				var safeName = Locale.LoadString("uiWeatherStateName: " + Name);

				// Safe name should never use the "Untranslated" marker, since the
				// entire purpose is to use a multi-language capable version even
				// in languages for which we only have an English version.
				if (safeName.StartsWith("Untranslated"))
					return Name;

				if (Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName == "en") {
					Match match = LocalizedNameSplit.Match(safeName);
					if (match.Groups.Count == 3 && match.Groups[1].Success) {
						return match.Groups[1].Value;
					}
				}

				return safeName;
			}
		}
	}
}
