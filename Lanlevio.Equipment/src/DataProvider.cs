using System.ComponentModel;

namespace Lanlevio.Equipment
{
    /// <summary>
    /// Source names used as keys in the per-model inverter map. Each string value must match the
    /// Equipment column text exactly, or that source's rows are never found.
    /// </summary>
    public class DataProvider
    {
        public DataProvider()
        {
        }

        [Description("PVXchange")]
        public const string PVXchange = "PVXchange";

        [Description("CEC Master")]
        public const string CECMaster = "CEC Master";

        [Description("CEC 5 Parameter")]
        public const string CEC5Parameter = "CEC 5 Parameter";

        [Description("Lanlevio")]
        public const string Lanlevio = "Lanlevio";

        [Description("Sandia Labs")]
        public const string SandiaLabs = "Sandia Labs";
    }
}
