/*
 * Defines the data exchanged by the logging service. An input carries credentials, a log type,
 * identifiers, an activation flag and a list of designs; each design lists its inverters with
 * their connected modules. A result carries only a status. The input's ToString writes one line
 * per scalar field as readable text.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace PvDesignerLogging
{
    public class Credentials
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public class PvDesignerLoggingResult
    {
        public PvDesignerLoggingResultStatus PvDesignerLoggingResultStatus { get; set; }
    }

    public class PvDesignerLoggingInput
    {
        /// <summary>
        /// Static, so these values are shared across all instances and are separate from each
        /// input's own Credentials property.
        /// </summary>
        public static string UserName = "pvdesigner@logging.example";
        public static string PassWord = "<PASSWORD>";

        public Credentials Credentials { get; set; }
        public PvDesignerLogType PvDesignerLogType { get; set; }
        public string Guid { get; set; }
        public string LicenseId { get; set; }
        public List<PvDesignerDesignInfo> Designs { get; set; }
        public bool IsJustActivated { get; set; }

        /// <summary>
        /// Expects Credentials to be non-null; the Designs list is not written out.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(String.Format("Credentials.UserName : {0}", Credentials.UserName));
            // Writes a fixed mask instead of Credentials.Password, so the password never appears
            // in the output.
            sb.AppendLine(String.Format("Credentials.Password : {0}", "********"));
            sb.AppendLine(String.Format("PvDesignerLogType : {0}", PvDesignerLogType));
            sb.AppendLine(String.Format("Guid : {0}", Guid));
            sb.AppendLine(String.Format("LicenseId : {0}", LicenseId));
            sb.AppendLine(String.Format("IsJustActivated : {0}", IsJustActivated));

            return sb.ToString();
        }
    }

    public class PvDesignerDesignInfo
    {
        public string Guid { get; set; }
        public DateTime CreationTime { get; set; }
        public string DesignName { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string WeatherStationName { get; set; }
        public int NumberOfSkylines { get; set; }
        /// <summary>
        /// Each entry pairs one inverter with the module type and count connected to it.
        /// </summary>
        public List<PvDesignerInverterInfo> InverterWithModules { get; set; }
    }

    public class PvDesignerInverterInfo
    {
        public string InverterManufacturer { get; set; }
        public string InverterModel { get; set; }
        public string ModuleManufacturer { get; set; }
        public string ModuleModel { get; set; }
        public int NumberOfConnectedModules { get; set; }
    }
}
