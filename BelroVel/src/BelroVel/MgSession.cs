/*
 * Wraps one native session handle. The constructor opens it from a name and folder, the properties
 * read its values through NativeModule, and Dispose frees it. File lists and skylines are looked
 * up in the folder the native session reports. The parameterless constructor leaves the handle
 * null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using msclr.interop;

namespace BelroVel
{
	public partial class MgSession : IDisposable
	{
		/// <summary>
		/// Owned handle, set to null once freed so that a second Dispose frees nothing.
		/// </summary>
		private unsafe NativeSession* mNative;

		public static int SUNPATHS_DAY_INTERVAL;

		public static int SUNPATHS_TIME_INTERVAL;

		public static int HOURLY_INTERVALS;

		private const string SKYLINE_FILE_EXTENSION = ".sky";

		/// <summary>
		/// Defaults set when the type loads. The fields stay writable.
		/// </summary>
		static MgSession()
		{
			HOURLY_INTERVALS = 60;
			SUNPATHS_DAY_INTERVAL = 4;
			SUNPATHS_TIME_INTERVAL = 15;
		}

		public MgSession()
		{
		}

		public unsafe MgSession(string name, string dir)
		{
			char* nativeName;
			char* nativeDir;
			// The holders release the unmanaged copies when the using block ends, so the copies
			// are valid only during OpenSession.
			using (new UnmanagedStringHolder(&nativeName, name))
			using (new UnmanagedStringHolder(&nativeDir, dir))
			{
				mNative = NativeModule.OpenSession(nativeName, nativeDir);
			}
		}

		private unsafe void ReleaseNative()
		{
			if (mNative != null)
			{
				NativeModule.FreeMemory(mNative);
				mNative = null;
			}
		}

		private void Destroy()
		{
			ReleaseNative();
		}

		public unsafe string Name
		{
			get
			{
				string result = new string(NativeModule.GetSessionName(mNative));
				return result;
			}
		}

		public unsafe string Note
		{
			get
			{
				string result = new string(NativeModule.GetSessionNote(mNative));
				return result;
			}
		}

		public unsafe float Latitude
		{
			get
			{
				float result = NativeModule.GetSessionLatitude(mNative);
				return result;
			}
		}

		public unsafe float Longitude
		{
			get
			{
				float result = NativeModule.GetSessionLongitude(mNative);
				return result;
			}
		}

		public unsafe float MagDec
		{
			get
			{
				float result = NativeModule.GetSessionMagDec(mNative);
				return result;
			}
		}

		public unsafe float TimeZone
		{
			get
			{
				// Reads a float at byte offset 40 of the native location block, the same offset
				// that MgSkyline.GetHourlyShading passes on as the time zone.
				float result = *(float*)((byte*)NativeModule.GetSessionLocation(mNative) + 40);
				return result;
			}
		}

		public unsafe float MinTemperature
		{
			get
			{
				float result = NativeModule.GetSessionMinTemperature(mNative);
				return result;
			}
		}

		public unsafe float MaxTemperature
		{
			get
			{
				float result = NativeModule.GetSessionMaxTemperature(mNative);
				return result;
			}
		}

		public unsafe float BestAzimuth
		{
			get
			{
				float value;
				// With no best candidate, the three Best properties return 0 instead of reading
				// the candidate.
				NativeCandidate* candidate = NativeModule.GetBestCandidate(NativeModule.GetSessionBestResult(mNative));
				if (candidate == null)
				{
					value = 0f;
				}
				else
				{
					value = NativeModule.GetCandidateAzimuth(candidate);
				}
				float result = value;
				return result;
			}
		}

		public unsafe float BestTilt
		{
			get
			{
				float value;
				NativeCandidate* candidate = NativeModule.GetBestCandidate(NativeModule.GetSessionBestResult(mNative));
				if (candidate == null)
				{
					value = 0f;
				}
				else
				{
					value = NativeModule.GetCandidateTilt(candidate);
				}
				float result = value;
				return result;
			}
		}

		public unsafe float BestInsolation
		{
			get
			{
				float value;
				NativeCandidate* candidate = NativeModule.GetBestCandidate(NativeModule.GetSessionBestResult(mNative));
				if (candidate == null)
				{
					value = 0f;
				}
				else
				{
					value = NativeModule.GetCandidateInsolation(candidate);
				}
				float result = value;
				return result;
			}
		}

		public unsafe string GetSessionDir()
		{
			string result = new string(NativeModule.CStr(NativeModule.GetSessionDirectory(mNative)));
			return result;
		}

		/// <summary>
		/// The design files of the session folder ("&lt;design&gt;_Design.xml"), by file name.
		/// </summary>
		public List<string> GetScenarioFileNames()
		{
			List<string> result = new List<string>();
			// Directory.GetFiles returns full paths, and only the file names are kept, in the
			// order it gives. It throws if the session folder does not exist.
			foreach (string path in Directory.GetFiles(GetSessionDir(), "*_Design.xml"))
			{
				result.Add(Path.GetFileName(path));
			}
			return result;
		}

		/// <summary>
		/// The skyline files of the session folder ("&lt;skyline&gt;.sky"), by file name.
		/// </summary>
		public List<string> GetSkylineFileNames()
		{
			List<string> result = new List<string>();
			foreach (string path in Directory.GetFiles(GetSessionDir(), "*" + SKYLINE_FILE_EXTENSION))
			{
				result.Add(Path.GetFileName(path));
			}
			return result;
		}

		/// <summary>
		/// Opens a skyline of the session by its file name, with or without the extension.
		/// </summary>
		public unsafe MgSkyline OpenSkyline(string name)
		{
			// Example: "roof" becomes "roof.sky", while "Roof.SKY" is kept as is because the test
			// ignores case.
			string fileName = name.EndsWith(SKYLINE_FILE_EXTENSION, StringComparison.OrdinalIgnoreCase) ? name : name + SKYLINE_FILE_EXTENSION;
			char* nativePath;
			using (new UnmanagedStringHolder(&nativePath, Path.Combine(GetSessionDir(), fileName)))
			{
				// The returned MgSkyline takes over the native skyline and frees it on Dispose.
				// The path copy is released after the call.
				return new MgSkyline(NativeModule.OpenSkyline(mNative, nativePath));
			}
		}

		/// <summary>
		/// Either value of disposing ends in ReleaseNative, which frees the handle.
		/// </summary>
		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.Destroy();
			}
			else
			{
				ReleaseNative();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
