using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using PvDesignerLogging;
using Xunit;

namespace Tests
{
	public class UsageLoggingTests
	{
		[Fact]
		public void InputSerialisesAsTheServiceReceivesIt()
		{
			var input = new PvDesignerLoggingInput
			{
				Credentials = new Credentials { UserName = PvDesignerLoggingInput.UserName, Password = "secret" },
				PvDesignerLogType = PvDesignerLogType.LogDesignSummary,
				Guid = "g-1",
				LicenseId = "hash",
				Designs = new List<PvDesignerDesignInfo> { new PvDesignerDesignInfo { DesignName = "Roof", NumberOfSkylines = 2 } }
			};
			string json;
			using (var stream = new MemoryStream())
			{
				new DataContractJsonSerializer(input.GetType()).WriteObject(stream, input);
				json = Encoding.UTF8.GetString(stream.ToArray());
			}
			// Password is expected before UserName, so this check breaks if the serialised member
			// order changes.
			Assert.Contains("\"Credentials\":{\"Password\":\"secret\",\"UserName\":\"" + PvDesignerLoggingInput.UserName + "\"}", json);
			// The serializer writes the enum as its number, so renumbering PvDesignerLogType
			// breaks this check.
			Assert.Contains("\"PvDesignerLogType\":3", json);
			Assert.Contains("\"DesignName\":\"Roof\"", json);
			Assert.Contains("\"NumberOfSkylines\":2", json);

			string text = input.ToString();
			// ToString masks the password and leaves out design names.
			Assert.Contains("Credentials.Password : ********", text);
			Assert.DoesNotContain("secret", text);
			Assert.DoesNotContain("Roof", text);
		}
	}
}
