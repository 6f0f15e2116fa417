/*
 * Loads weather data from EnergyPlus files, either directly or from inside a zip archive. The
 * static ReadData picks a format from the file extension and hands EPW files to
 * EnergyPlusWeatherDataReader. For ZIP files it extracts the entries to a temporary folder and
 * calls itself on each extracted file until one reads. Subclasses set Extension in their
 * constructor so that FileIsValid can check a file name before parsing.
 */
using System;
using System.IO;
using ManagedCore.Weather.WeatherDataModels;
using ManagedCore.Weather.WeatherDataReader;
using ManagedLocale;

namespace ManagedCore.Weather.WeatherDataReader {
	public abstract class WeatherDataReader {
		protected enum DataType { EPW, ZIP }

		private string _extension;

		protected abstract WeatherData PerformReadData(string fileName);

		protected string Extension {
			get {
				// This throws until a subclass assigns Extension.
				if (_extension == null)
					throw new NullReferenceException();
				return _extension;
			}
			set { _extension = value; }
		}

		protected bool FileIsValid(string fileName) {
			return string.Equals(Path.GetExtension(fileName).TrimStart('.'), Extension, StringComparison.InvariantCultureIgnoreCase);
		}

		private static DataType GetFileType(string fileName) {
			// The extension is compared without its dot and ignoring case against the enum names;
			// 'data.Epw' maps to EPW, and any other extension throws ArgumentException.
			string extension = Path.GetExtension(fileName).TrimStart('.');
            foreach (string type in Enum.GetNames(typeof(DataType))) {
                if(string.Equals(extension, type, StringComparison.InvariantCultureIgnoreCase))
                    return (DataType)Enum.Parse(typeof(DataType), type);
            }
			throw new ArgumentException(String.Format("WeatherDataReader has no support for {0} files", extension));
		}

		private static bool IsInsideFolder(string folder, string entryName) {
			// The trailing separator keeps a sibling folder such as 'tmpabc2' from passing as
			// inside 'tmpabc', and GetFullPath resolves '..' segments so entries that climb out of
			// the folder fail the check.
			string basePath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string target = Path.GetFullPath(Path.Combine(basePath, entryName));
			return target.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
		}

		public static bool DataTypeIsSupported(string fileName) {
			try {
				GetFileType(fileName);
			} catch(Exception) {
				return false;
			}
			return true;
		}

		public static WeatherData ReadData(string fileName) {
			var type = GetFileType(fileName);

            switch(type) {
                case DataType.EPW:
                    var epwReader = new EnergyPlusWeatherDataReader();
                    return epwReader.PerformReadData(fileName);
                case DataType.ZIP:
                    // Each ZIP read extracts into a freshly created, randomly named folder under
                    // the temp path.
                    var zipDir = Directory.CreateDirectory(Path.GetTempPath() + Path.GetRandomFileName());
				    try {
					    using ( var zip = Ionic.Zip.ZipFile.Read(fileName) ) {		
						    foreach ( var zipEntry in zip ) {
							    if (!IsInsideFolder(zipDir.FullName, zipEntry.FileName))
								    continue;
							    zipEntry.Extract(zipDir.FullName, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
						    }
					    }
					    // Only top-level extracted files are tried. The first one that reads
					    // without an exception is returned, and nested zips go through the
					    // recursive call.
					    foreach ( var zipFiles in zipDir.GetFiles() ) {
						    try {
							    return WeatherDataReader.ReadData(zipFiles.FullName);
						    } catch ( Exception ) {}
					    }
				    } finally {
					    // This runs after a successful return as well, since the result is already
					    // held in memory.
					    Directory.Delete(zipDir.FullName, true);
				    } 
                    Logger.WriteLine("Unable to find a valid weather file.");
                    throw new ApplicationException("Unable to find a valid weather file.");
                default:
                    throw new ArgumentOutOfRangeException();
            }
		}
	}

	public class EnergyPlusWeatherDataReader : WeatherDataReader {
		private enum DataColumning { Source = 4 }

		public EnergyPlusWeatherDataReader() {
			Extension = DataType.EPW.ToString();
		}

		protected override WeatherData PerformReadData(string fileName) {
			TextReader tr = null;
			try {
				var data = new WeatherData();


				if (!FileIsValid(fileName)) {
					throw new ArgumentException("This doesn't appear to be a valid EnergyPlus file.");
				}

				var culture = System.Globalization.CultureInfo.InvariantCulture;

				data.DataType = DataType.EPW.ToString();

				tr = new StreamReader(fileName);
				// The first line is the comma-separated location header: field 1 is the name, 4
				// the source, 6 latitude, 7 longitude and 8 the time zone.
				var cur = tr.ReadLine();

				var locationData = cur.Split(',');

				data.Longitude = float.Parse(locationData[7], culture);
				data.Latitude = float.Parse(locationData[6], culture);
				data.Source = locationData[(int)DataColumning.Source];
				data.Name = locationData[1];
				data.TimeZone = float.Parse(locationData[8], culture);

				// These skip the seven remaining header lines, so reading resumes at the first
				// hourly record.
				tr.ReadLine();
				tr.ReadLine();
				tr.ReadLine();
				tr.ReadLine();
				tr.ReadLine();
				tr.ReadLine();
				tr.ReadLine();

				cur = tr.ReadLine();

				// The first record is parsed before any null check, so the file must hold at least
				// one data line.
				do {
					var parts = cur.Split(',');

					var year = System.Int32.Parse(parts[0], culture);

					//Years outside the supported range are replaced by a fixed year.
					if (year < 1900 || year > 2010) {
						// For example, a 2015 record is stored as 2007.
						year = 2007;
					}

					// Columns 0 to 3 give the date and hour, 6 the temperature, 14 the direct
					// normal, 15 the diffuse and 21 the wind.
					var record = new WeatherData.SmyRecord {
						Year = year, Month = Int32.Parse(parts[1], culture), Day = Int32.Parse(parts[2], culture), Hour = Int32.Parse(parts[3], culture),
						Diffuse = float.Parse(parts[15], culture), DirectNormal = float.Parse(parts[14], culture), Temperature = float.Parse(parts[6], culture), 
						Wind = float.Parse(parts[21], culture)
					};

					data.AddRecord(record);

					cur = tr.ReadLine();

				} while (cur != null);

				return data;
			} finally {
				// The reader is closed on every exit, including parse exceptions.
				if (tr != null)
					tr.Close();
			}
		}
	}
}
