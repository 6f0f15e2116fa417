using System.IO;
using System.Xml.Serialization;
using Lanlevio.Equipment;
using Xunit;

namespace Tests
{
	public class EquipmentVersionTests
	{
		/// <summary>
		/// Goes through a file on disk and XmlSerializer, as an index file would be read.
		/// </summary>
		static EquipmentDataVersion Read(string xml)
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path, xml);
			using (var stream = File.OpenRead(path))
				return (EquipmentDataVersion)new XmlSerializer(typeof(EquipmentDataVersion)).Deserialize(stream);
		}

		static EquipmentDataVersion Index(int major, int minor, int revision)
		{
			return Read($"<EquipmentDataVersion><Major>{major}</Major><Minor>{minor}</Minor><Revision>{revision}</Revision></EquipmentDataVersion>");
		}

		[Fact]
		public void IndexFilesCompareByMajorMinorRevision()
		{
			var local = Index(2, 3, 4);
			// IsGreater compares major, then minor, then revision: 2.4.0 beats 2.3.4, and 2.2.9
			// does not.
			Assert.True(Index(2, 3, 5).IsGreater(local));
			Assert.True(Index(2, 4, 0).IsGreater(local));
			Assert.False(Index(2, 3, 4).IsGreater(local));
			Assert.False(Index(2, 2, 9).IsGreater(local));
			// Compatibility holds while the major part matches. 3.0.0 is greater, yet
			// incompatible.
			Assert.True(Index(2, 0, 0).IsCompatibility(local));
			Assert.False(Index(3, 0, 0).IsCompatibility(local));
			Assert.True(Index(3, 0, 0).IsGreater(local));
		}

		[Fact]
		public void CatalogueFileNamesFollowDebugMode()
		{
			// Debug mode is static state, and the finally leaves it off for the other tests.
			try
			{
				EquipmentName.SetDebugMode(true);
				Assert.Equal("MOD.dbf", EquipmentName.ModuleDatabase);
				Assert.Equal("INVA.dbf", EquipmentName.InverterDatabaseArchive);
				EquipmentName.SetDebugMode(false);
				Assert.Equal("MODI", EquipmentName.ModuleIndex);
				Assert.Equal("INV", EquipmentName.InverterDatabase);
			}
			finally
			{
				EquipmentName.SetDebugMode(false);
			}
		}
	}
}
