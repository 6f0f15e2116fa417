// Stands in for the native host application, which is not rebuilt: the native functions that
// BelroVel calls. A session's values come from plain files in the session folder:
//   Session.txt   "Key=Value" lines: Name, Note, Latitude, Longitude (degrees, east positive),
//                 TimeZone (hours from UTC, east positive), MagDec, MinTemperature,
//                 MaxTemperature, and BestAzimuth/BestTilt/BestInsolation (all three, or none).
//   <name>.sky    a skyline, "Key=Value" lines: Note, DisplayBmp, Azimuth, Tilt, TrackingMode
//                 (0 fixed, 1 one axis, 2 two axes), TrackingLimit, AnnualSolarAccess, and
//                 Horizon (horizon elevations in degrees at equal azimuth steps, clockwise from
//                 north, separated by spaces).
// A missing key reads as 0 (text keys as empty); a session folder without Session.txt is a new
// session. The designer folder may hold ModuleKeys.txt, one module key a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

public static unsafe class NativeModule
{
	private static readonly int[] sDaysInMonth = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

	private static char* sDocsPaths;

	/// <summary>Days in the month (0 is January) of a common year.</summary>
	public static int DaysInMonth(int month)
	{
		return sDaysInMonth[month];
	}

	public static void FreeMemory(void* block)
	{
		NativeHeap.Free(block);
	}

	public static char* CStr(NativeWString* text)
	{
		return text->Chars;
	}

	public static char* PvDesignerDocsPaths
	{
		get
		{
			if (sDocsPaths == null)
			{
				sDocsPaths = NativeHeap.String(Environment.GetFolderPath(Environment.SpecialFolder.Personal), null);
			}
			return sDocsPaths;
		}
	}

	// ---- interop ----

	public static NativeInterop* CreateInterop(char* designerDir)
	{
		NativeInterop* interop = (NativeInterop*)NativeHeap.Alloc(sizeof(NativeInterop), null);
		string dir = new string(designerDir);
		interop->DesignerDirectory = NativeHeap.String(dir, interop);
		string keyFile = Path.Combine(dir, "ModuleKeys.txt");
		string keys = File.Exists(keyFile) ? string.Join("\n", File.ReadAllLines(keyFile).Where(k => k.Trim().Length != 0)) : string.Empty;
		interop->ModuleKeys = NativeHeap.String(keys, interop);
		return interop;
	}

	/// <summary>The OEM build is not rebuilt here, so this is never one; nothing changes that.</summary>
	public static bool IsTelretiaBuild(NativeInterop* interop)
	{
		return false;
	}

	/// <summary>The module keys, one a line.</summary>
	public static char* GetModuleKeys(NativeInterop* interop)
	{
		return interop->ModuleKeys;
	}

	// ---- session ----

	public static NativeSession* OpenSession(char* name, char* dir)
	{
		string directory = new string(dir);
		Dictionary<string, string> values = ReadValues(Path.Combine(directory, "Session.txt"));
		NativeSession* session = (NativeSession*)NativeHeap.Alloc(sizeof(NativeSession), null);
		string sessionName;
		session->Name = NativeHeap.String(values.TryGetValue("Name", out sessionName) ? sessionName : new string(name), session);
		session->Note = NativeHeap.String(Text(values, "Note"), session);
		session->Directory.Chars = NativeHeap.String(directory, session);
		session->Location.Latitude = Number(values, "Latitude");
		session->Location.Longitude = Number(values, "Longitude");
		session->Location.TimeZone = Number(values, "TimeZone");
		session->MagDec = Number(values, "MagDec");
		session->MinTemperature = Number(values, "MinTemperature");
		session->MaxTemperature = Number(values, "MaxTemperature");
		if (values.ContainsKey("BestAzimuth"))
		{
			NativeCandidate* best = (NativeCandidate*)NativeHeap.Alloc(sizeof(NativeCandidate), session);
			best->Azimuth = Number(values, "BestAzimuth");
			best->Tilt = Number(values, "BestTilt");
			best->Insolation = Number(values, "BestInsolation");
			session->BestResult.Best = best;
		}
		return session;
	}

	public static char* GetSessionName(NativeSession* session) { return session->Name; }
	public static char* GetSessionNote(NativeSession* session) { return session->Note; }
	public static NativeWString* GetSessionDirectory(NativeSession* session) { return &session->Directory; }
	public static float GetSessionLatitude(NativeSession* session) { return session->Location.Latitude; }
	public static float GetSessionLongitude(NativeSession* session) { return session->Location.Longitude; }
	public static float GetSessionMagDec(NativeSession* session) { return session->MagDec; }
	public static float GetSessionMinTemperature(NativeSession* session) { return session->MinTemperature; }
	public static float GetSessionMaxTemperature(NativeSession* session) { return session->MaxTemperature; }
	public static NativeLocation* GetSessionLocation(NativeSession* session) { return &session->Location; }
	public static NativeBestResult* GetSessionBestResult(NativeSession* session) { return &session->BestResult; }
	public static NativeCandidate* GetBestCandidate(NativeBestResult* result) { return result->Best; }
	public static float GetCandidateAzimuth(NativeCandidate* candidate) { return candidate->Azimuth; }
	public static float GetCandidateTilt(NativeCandidate* candidate) { return candidate->Tilt; }
	public static float GetCandidateInsolation(NativeCandidate* candidate) { return candidate->Insolation; }

	// ---- skyline ----

	/// <summary>Reads the skyline file at path and lays its sun path over the session's location.</summary>
	public static NativeSkyline* OpenSkyline(NativeSession* session, char* path)
	{
		Dictionary<string, string> values = ReadValues(new string(path));
		if (values.Count == 0)
		{
			throw new FileNotFoundException("No skyline file", new string(path));
		}
		NativeSkyline* skyline = (NativeSkyline*)NativeHeap.Alloc(sizeof(NativeSkyline), null);
		skyline->Note = NativeHeap.String(Text(values, "Note"), skyline);
		skyline->DisplayBmp = NativeHeap.String(Text(values, "DisplayBmp"), skyline);
		skyline->Azimuth = Number(values, "Azimuth");
		skyline->Tilt = Number(values, "Tilt");
		skyline->TrackingLimit = Number(values, "TrackingLimit");
		skyline->TrackingMode = (int)Number(values, "TrackingMode");
		skyline->AnnualSolarAccess = Number(values, "AnnualSolarAccess");
		float[] horizon = Text(values, "Horizon").Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)
			.Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
		skyline->HorizonCount = horizon.Length;
		skyline->Horizon = (float*)NativeHeap.Alloc(Math.Max(1, horizon.Length) * sizeof(float), skyline);
		for (int i = 0; i < horizon.Length; i++)
		{
			skyline->Horizon[i] = horizon[i];
		}
		skyline->SunYear = CreateSunYear(session->Location, skyline);
		return skyline;
	}

	public static char* GetSkylineNote(NativeSkyline* skyline) { return skyline->Note; }
	public static char* GetSkylineDisplayBmp(NativeSkyline* skyline) { return skyline->DisplayBmp; }
	public static float GetSkylineAnnualSolarAccess(NativeSkyline* skyline) { return skyline->AnnualSolarAccess; }
	public static float GetSkylineAzimuth(NativeSkyline* skyline) { return skyline->Azimuth; }
	public static float GetSkylineTilt(NativeSkyline* skyline) { return skyline->Tilt; }
	public static float GetSkylineTrackingLimit(NativeSkyline* skyline) { return skyline->TrackingLimit; }
	public static int GetSkylineTrackingMode(NativeSkyline* skyline) { return skyline->TrackingMode; }
	public static NativeSunYear* GetSkylineSunYear(NativeSkyline* skyline) { return skyline->SunYear; }

	/// <summary>Marks each sun sample as open (1) when the sun stands above the horizon line at
	/// its azimuth, else as blocked (0).</summary>
	public static void ComputeSkylineShading(NativeSkyline* skyline)
	{
		NativeSunYear* year = skyline->SunYear;
		for (int m = 0; m < 12; m++)
		{
			NativeSunMonth* month = &year->Months[m];
			for (int d = 0; d < month->DayCount; d++)
			{
				NativeSunDay* day = &month->Days[d];
				for (int k = 0; k < day->Count; k++)
				{
					day->Access[k] = day->Elevation[k] > HorizonAt(skyline, day->Azimuth[k]) ? 1f : 0f;
				}
			}
		}
	}

	// ---- sun path ----

	public static NativeLocation* GetSunYearLocation(NativeSunYear* year) { return &year->Location; }
	public static NativeSunMonth* GetSunYearMonth(NativeSunYear* year, int month) { return &year->Months[month]; }
	public static NativeSunDay* GetSunMonthDay(NativeSunMonth* month, int day) { return &month->Days[day]; }
	public static int GetSunDayCount(NativeSunDay* day) { return day->Count; }

	/// <summary>The sample in the middle of the hour that holds time (hours).</summary>
	public static int GetSunDayIndex(NativeSunDay* day, float time)
	{
		return (int)Math.Floor(time) * 4 + 2;
	}

	/// <summary>The open share of the samples start..start+count-1 at which the sun is up; 0 when
	/// the sun is up at none of them.</summary>
	public static float GetSunDayShading(NativeSunDay* day, int start, int count)
	{
		float open = 0f;
		int up = 0;
		for (int k = Math.Max(0, start); k < Math.Min(day->Count, start + count); k++)
		{
			if (day->Elevation[k] > 0f)
			{
				open += day->Access[k];
				up++;
			}
		}
		return up == 0 ? 0f : open / up;
	}

	private static NativeSunYear* CreateSunYear(NativeLocation location, void* owner)
	{
		NativeSunYear* year = (NativeSunYear*)NativeHeap.Alloc(sizeof(NativeSunYear), owner);
		year->Location = location;
		year->Months = (NativeSunMonth*)NativeHeap.Alloc(12 * sizeof(NativeSunMonth), year);
		int firstDayOfYear = 1;
		for (int m = 0; m < 12; m++)
		{
			NativeSunMonth* month = &year->Months[m];
			month->DayCount = sDaysInMonth[m] / NativeSunYear.DayInterval;
			month->Days = (NativeSunDay*)NativeHeap.Alloc(month->DayCount * sizeof(NativeSunDay), year);
			for (int d = 0; d < month->DayCount; d++)
			{
				NativeSunDay* day = &month->Days[d];
				day->Count = NativeSunDay.SamplesPerDay;
				int dayOfYear = firstDayOfYear + d * NativeSunYear.DayInterval + NativeSunYear.DayInterval / 2;
				for (int k = 0; k < day->Count; k++)
				{
					double elevation, azimuth;
					SunPosition(location, dayOfYear, (k + 0.5) / 4.0, out elevation, out azimuth);
					day->Elevation[k] = (float)elevation;
					day->Azimuth[k] = (float)azimuth;
					day->Access[k] = 1f;
				}
			}
			firstDayOfYear += sDaysInMonth[m];
		}
		return year;
	}

	/// <summary>Sun elevation and azimuth (degrees, azimuth clockwise from north) at a local
	/// standard time (hours), by the Fourier series for declination and equation of time.</summary>
	private static void SunPosition(NativeLocation location, int dayOfYear, double hour, out double elevation, out double azimuth)
	{
		double rad = Math.PI / 180.0;
		double g = 2.0 * Math.PI / 365.0 * (dayOfYear - 1 + (hour - 12.0) / 24.0);
		double declination = 0.006918 - 0.399912 * Math.Cos(g) + 0.070257 * Math.Sin(g) - 0.006758 * Math.Cos(2 * g)
			+ 0.000907 * Math.Sin(2 * g) - 0.002697 * Math.Cos(3 * g) + 0.00148 * Math.Sin(3 * g);
		double equationOfTime = 229.18 * (0.000075 + 0.001868 * Math.Cos(g) - 0.032077 * Math.Sin(g)
			- 0.014615 * Math.Cos(2 * g) - 0.040849 * Math.Sin(2 * g));
		double solarTime = hour + (equationOfTime + 4.0 * location.Longitude) / 60.0 - location.TimeZone;
		double hourAngle = (solarTime - 12.0) * 15.0 * rad;
		double latitude = location.Latitude * rad;
		elevation = Math.Asin(Math.Sin(latitude) * Math.Sin(declination) + Math.Cos(latitude) * Math.Cos(declination) * Math.Cos(hourAngle)) / rad;
		azimuth = Math.Atan2(Math.Sin(hourAngle), Math.Cos(hourAngle) * Math.Sin(latitude) - Math.Tan(declination) * Math.Cos(latitude)) / rad + 180.0;
	}

	/// <summary>The horizon elevation at an azimuth, interpolated between the file's steps.</summary>
	private static float HorizonAt(NativeSkyline* skyline, float azimuth)
	{
		int count = skyline->HorizonCount;
		if (count == 0)
		{
			return 0f;
		}
		double position = (azimuth % 360.0 + 360.0) % 360.0 / 360.0 * count;
		int i = (int)position % count;
		double t = position - Math.Floor(position);
		return (float)(skyline->Horizon[i] * (1.0 - t) + skyline->Horizon[(i + 1) % count] * t);
	}

	// ---- plain files ----

	private static Dictionary<string, string> ReadValues(string path)
	{
		Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		if (File.Exists(path))
		{
			foreach (string line in File.ReadAllLines(path))
			{
				int equals = line.IndexOf('=');
				if (equals > 0)
				{
					values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
				}
			}
		}
		return values;
	}

	private static string Text(Dictionary<string, string> values, string key)
	{
		string value;
		return values.TryGetValue(key, out value) ? value : string.Empty;
	}

	private static float Number(Dictionary<string, string> values, string key)
	{
		string value;
		return values.TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : 0f;
	}
}
