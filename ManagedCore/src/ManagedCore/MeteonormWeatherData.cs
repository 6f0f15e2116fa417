using System;
using System.IO;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Markup;
using System.Xml;

namespace ManagedCore {
	#region MeteonormDataVersion
	/// <summary>
	/// Version of the MeteoNorm data update.
	/// </summary>
	[Serializable]
	[XmlRoot("MeteonormDataVersion")]
	public class MeteonormDataVersion {
		/// <summary>
		/// Public get/set properties with XmlElement names let XmlSerializer round-trip these
		/// fields.
		/// </summary>
		int _major;
		int _minor;
		int _revision;

		[XmlElement("Major")]
		public int Major {
			get { return _major; }
			set { _major = value; }
		}

		[XmlElement("Minor")]
		public int Minor {
			get { return _minor; }
			set { _minor = value; }
		}

		[XmlElement("Revision")]
		public int Revision {
			get { return _revision; }
			set { _revision = value; }
		}

		/// <summary>
		/// Verify that the parameter shares the major element
		/// of the serialized version.
		/// </summary>
		/// <param name="ver">The version to check against.</param>
		/// <returns>Return true if the parameter shares the major element.</returns>
		public bool IsCompatibility(MeteonormDataVersion ver) {
			return Major == ver.Major;
		}

		/// <summary>
		/// Whether or not the current version is greater than the parameter version.
		/// </summary>
		/// <param name="ver">The version to check.</param>
		/// <returns>Return true if the current version is greater than the given parameter.</returns>
		public bool IsGreater(MeteonormDataVersion ver) {
			if (Major == ver.Major) {
				return Minor == ver.Minor ? Revision > ver.Revision : Minor > ver.Minor;
			}
			else {
				return Major > ver.Major;
			}
		}
	}
	#endregion

	/// <summary>
	/// Each call builds a new XmlSerializer for T and opens the file only for the length of the
	/// call.
	/// </summary>
	public class XmlSerializerHelper {
		public static T Read<T>(string path) {
			T result;
			using (TextReader reader = new StreamReader(path)) {
				var serializer = new XmlSerializer(typeof(T));
				result = (T)serializer.Deserialize(reader);
			}
			return result;
		}

		public static void Write<T>(string path, T obj) {
			using (TextWriter writer = new StreamWriter(path)) {
				var serializer = new XmlSerializer(typeof(T));
				serializer.Serialize(writer, obj);
			}
		}
	}
}
