/*
 * A station with localized placeholder name and source, marked local without checking files.
 */
using ManagedLocale;

namespace ManagedCore.Weather.WeatherDataModels {
	public class MeteoNormStation : Station {
		public MeteoNormStation()
			: base() {
			Name = Locale.LoadString("uiWeatherFileWithoutStation");
			Source = Locale.LoadString("uiMeteonormWeatherFile");
			ResidesLocally = true;
		}
	}
}
