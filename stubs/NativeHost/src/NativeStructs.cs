// Stands in for the native host application, which is not rebuilt: the native objects that
// BelroVel's wrappers point at. Each one lives in unmanaged memory (see NativeHeap); the
// wrappers read NativeLocation by byte offset (latitude 0, longitude 4, time zone 40).
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 44)]
public struct NativeLocation
{
	[FieldOffset(0)] public float Latitude;
	[FieldOffset(4)] public float Longitude;
	[FieldOffset(40)] public float TimeZone;
}

public unsafe struct NativeWString
{
	public char* Chars;
}

public struct NativeCandidate
{
	public float Azimuth;
	public float Tilt;
	public float Insolation;
}

public unsafe struct NativeBestResult
{
	/// <summary>Null when the session has no best orientation.</summary>
	public NativeCandidate* Best;
}

public unsafe struct NativeSession
{
	public char* Name;
	public char* Note;
	public NativeWString Directory;
	public float MagDec;
	public float MinTemperature;
	public float MaxTemperature;
	public NativeLocation Location;
	public NativeBestResult BestResult;
}

/// <summary>One day of a sun path: 96 samples, one per quarter hour of local standard time,
/// taken at the middle of each quarter hour.</summary>
public unsafe struct NativeSunDay
{
	public const int SamplesPerDay = 96;
	public int Count;
	public fixed float Elevation[SamplesPerDay];
	public fixed float Azimuth[SamplesPerDay];
	public fixed float Access[SamplesPerDay];
}

public unsafe struct NativeSunMonth
{
	public int DayCount;
	public NativeSunDay* Days;
}

/// <summary>A sun path year of 12 months, one sun day for every 4 days of a common year.</summary>
public unsafe struct NativeSunYear
{
	public const int DayInterval = 4;
	public NativeLocation Location;
	public NativeSunMonth* Months;
}

public unsafe struct NativeSkyline
{
	public char* Note;
	public char* DisplayBmp;
	public float Azimuth;
	public float Tilt;
	public float TrackingLimit;
	public int TrackingMode;
	public float AnnualSolarAccess;
	/// <summary>Horizon elevation in degrees at equal azimuth steps, clockwise from north.</summary>
	public int HorizonCount;
	public float* Horizon;
	public NativeSunYear* SunYear;
}

public unsafe struct NativeInterop
{
	public char* DesignerDirectory;
	public char* ModuleKeys;
}
