/*
 * Keeps user settings as name/value pairs in an XML document held in memory and persisted to a
 * file in isolated storage. A single shared instance loads the file on first access, or starts
 * from an empty root element when the file is missing. SetValue writes the file after every
 * change, while RemoveValue and ClearSettings only change the in-memory document, which reaches
 * the file on the next SaveConfiguration or Dispose. The typed setters and getters convert through
 * the invariant culture, so stored numbers read back the same under any user locale.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Windows;
using System.IO.IsolatedStorage;
using System.Globalization;
using System.Collections;
using System.Xml.Serialization;

namespace ManagedGui
{
    public sealed partial class ApplicationSettings : IDisposable
    {
        /// <summary>
        /// The settings file: a root element holding one &lt;add name="..." value="..."/&gt; per setting.
        /// </summary>
        private const string configtimestamp = "configuration";
        /// <summary>
        /// Absolute XPath paths to the root element and to each setting element under it; the
        /// lookups below all select through usercfg.
        /// </summary>
        private const string nodeconfigtimestamp = "/configuration";
        private const string usercfg = "/configuration/add";
        private const string add = "add";
        private const string name = "name";
        private const string value = "value";
        private const string version = "1.0";
        private const string UTF8 = "utf-8";

        /// <summary>
        /// Keys passed as the name attribute; a previously saved value is found only if the
        /// spelling stays identical, since matching is exact and case-sensitive.
        /// </summary>
        public static readonly string LastModuleManfacturer = "LastModuleManfacturer";
        public static readonly string LastModuleModel = "LastModuleModel";
        public static readonly string LastInverterManfacturer = "LastInverterManfacturer";
        public static readonly string LastInverterModel = "LastInverterModel";
        public static readonly string LastNumberOfStrings = "LastNumberOfStrings";
        public static readonly string LastNumberOfModules = "LastNumberOfModules";
        public static readonly string LastHorizontalSpacing = "LastHorizontalSpacing";
        public static readonly string LastVerticalSpacing = "LastVerticalSpacing";
        public static readonly string LastModuleOrientation = "LastModuleOrientation";
        public static readonly string LastChartDataType = "LastChartDataType";
        public static readonly string InitialDirectorySet = "InitialDirectorySet";
        public static readonly string DoNotShowNoGraphicsHwMsg = "DoNotShowNoGraphicsHwMsg";
        public static readonly string LastPowerSummaryType = "LastPowerSummaryType";

        public static readonly string CreatorName = "CreatorName";
        public static readonly string CreatorAddressLineOne = "CreatorAddressLineOne";
        public static readonly string CreatorAddressLineTwo = "CreatorAddressLineTwo";
        public static readonly string CreatorCity = "CreatorCity";
        public static readonly string CreatorStateProvince = "CreatorStateProvince";
        public static readonly string CreatorZipPostalCode = "CreatorZipPostalCode";
        public static readonly string CreatorPhoneNumber = "CreatorPhoneNumber";
        public static readonly string CreatorCountry = "CreatorCountry";

        public static readonly string PreviousPdfExportReportPath = "PreviousPdfExportReportPath";
        public static readonly string PreviousPdfExportReportLogoPath = "PreviousPdfExportReportLogoPath";
        public static readonly string PreviousCustomModuleFullPath = "PreviousCustomModuleFullPath";
        public static readonly string PreviousCustomInverterFullPath = "PreviousCustomInverterFullPath";
        public static readonly string PreviousInverterSource = "PreviousInverterSource";
        public static readonly string PreviousModuleSource = "PreviousModuleSource";
        public static readonly string PreviousExportDesignFullPath = "PreviousExportDesignFullPath";
        public static readonly string PreviousWizardPlaneLength = "PreviousWizardPlaneLength";
        public static readonly string PreviousWizardPlaneWidth = "PreviousWizardPlaneWidth";
        public static readonly string PreviousWizardPlaneAzimuth = "PreviousWizardPlaneAzimuth";
        public static readonly string PreviousWizardPlaneSlope = "PreviousWizardPlaneSlope";
        public static readonly string PreviousMarginRectNoModuleZoneTop = "PreviousMarginRectNoModuleZoneTop";
        public static readonly string PreviousMarginRectNoModuleZoneBottom = "PreviousMarginRectNoModuleZoneBottom";
        public static readonly string PreviousMarginRectNoModuleZoneLeft = "PreviousMarginRectNoModuleZoneLeft";
        public static readonly string PreviousMarginRectNoModuleZoneRight = "PreviousMarginRectNoModuleZoneRight";
        public static readonly string PreviousWizardModuleOrientation = "PreviousWizardModuleOrientation";
        public static readonly string PreviousWizardModuleVerticalSpacing = "PreviousWizardModuleVerticalSpacing";
        public static readonly string PreviousWizardModuleHorizontalSpacing = "PreviousWizardModuleHorizontalSpacing";
        public static readonly string PreviousWizardSystemSizeEnum = "PreviousWizardSystemSizeEnum";
        public static readonly string PreviousWizardModuleVerticalAlignment = "PreviousWizardModuleVerticalAlignment";
        public static readonly string PreviousWizardModuleHorizontalAlignment = "PreviousWizardModuleHorizontalAlignment";
        public static readonly string PreviousWizardMaxKwp = "PreviousWizardMaxKwp";
        public static readonly string PreviousWizardMaxNumModules = "PreviousWizardMaxNumModules";
        public static readonly string DoNotShowMinResolutionNotMetwMsg = "DoNotShowMinResolutionNotMetwMsg";
        public static readonly string MinMaxTemperatureSource = "MinMaxTemperatureSource";
        public static readonly string InstallationGuid = "InstallationGuid";
        public static readonly string TrialWasStarted = "TrialWasStarted";
        public static readonly string LicenseId = "LicenseId";

        /// <summary>
        /// Shared instance created on the first use of Instance; the constructor is private, so
        /// outside code reaches the settings only through Instance.
        /// </summary>
        private static ApplicationSettings mInstance;
        /// <summary>
        /// In-memory settings document; all reads and writes go through it, and the file is
        /// rewritten only by the save paths.
        /// </summary>
        private XmlDocument mConfigurationXml;

        public static ApplicationSettings Instance
        {
            get
            {
                // The first access loads the file from isolated storage, and any load error other
                // than a missing file propagates out of this getter.
                if (mInstance == null)
                {
                    mInstance = new ApplicationSettings();
                }
                return mInstance;
            }
        }

        private ApplicationSettings()
        {
            mConfigurationXml = LoadConfiguration();
        }

        public XmlDocument XmlDocument
        {
            get
            {
                return mConfigurationXml;
            }
        }

        /// <summary>
        /// Updates the first matching entry or appends a new add element, then saves the whole
        /// document either way; it returns false for an update and true for a new entry. Each add
        /// element must carry a name attribute, or the lookup dereferences null.
        /// </summary>
        public bool SetValue(string Name, string Value)
        {
            XmlNodeList List = mConfigurationXml.SelectNodes(usercfg);
            foreach (XmlNode Item in List)
            {
                if (Item.Attributes[name].Value.Equals(Name))
                {
                    Item.Attributes[value].Value = Value;
                    SaveConfiguration();
                    return false;
                }
            }
            XmlNode mRoot = mConfigurationXml.SelectSingleNode(nodeconfigtimestamp);
            XmlNode mUserSettingNode = mConfigurationXml.CreateElement(add);
            mUserSettingNode.Attributes.Append(mConfigurationXml.CreateAttribute(name));
            mUserSettingNode.Attributes.Append(mConfigurationXml.CreateAttribute(value));
            mUserSettingNode.Attributes[name].Value = Name;
            mUserSettingNode.Attributes[value].Value = Value;
            mRoot.AppendChild(mUserSettingNode);
            SaveConfiguration();
            return true;
        }

        public bool SetValue(string Name, double Value)
        {
            // Invariant formatting keeps a decimal point, so 2.5 is stored as "2.5" even under a
            // locale that writes "2,5", and GetValueDouble reads it back as 2.5.
            return SetValue(Name, Value.ToString(CultureInfo.InvariantCulture.NumberFormat));
        }

        public bool SetValue(string Name, int Value)
        {
            return SetValue(Name, Value.ToString(CultureInfo.InvariantCulture.NumberFormat));
        }

        public bool SetValue(string Name, bool Value)
        {
            // Stores "True" or "False", which Convert.ToBoolean in GetValueBool parses back.
            return SetValue(Name, Value.ToString(CultureInfo.InvariantCulture.NumberFormat));
        }

        /// <summary>
        /// Removes only the first matching element and, unlike SetValue, does not save; the removal
        /// reaches the file on a later SaveConfiguration or Dispose.
        /// </summary>
        public bool RemoveValue(string Name)
        {
            XmlNodeList List = mConfigurationXml.SelectNodes(usercfg);
            foreach (XmlNode Item in List)
            {
                if (Item.Attributes[name].Value.Equals(Name))
                {
                    Item.ParentNode.RemoveChild(Item);
                    return true;
                }
            }
            //value not found no change to persistance file
            return false;
        }

        /// <summary>
        /// A linear scan returns the value of the first entry whose name matches exactly; null
        /// means the key is absent, while an empty string is a stored value.
        /// </summary>
        public string GetValue(string Name)
        {
            XmlNodeList List = mConfigurationXml.SelectNodes(usercfg);
            foreach (XmlNode Item in List)
            {
                if (Item.Attributes[name].Value.Equals(Name))
                {
                    return Item.Attributes[value].Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null for a missing key; text that is not a number makes Convert throw
        /// FormatException.
        /// </summary>
        public double? GetValueDouble(string Name)
        {
            string value = GetValue(Name);
            if (value == null)
            {
                return null;
            }

            return Convert.ToDouble(GetValue(Name), CultureInfo.InvariantCulture.NumberFormat);
        }

        public int? GetValueInt(string Name)
        {
            string value = GetValue(Name);
            if (value == null)
            {
                return null;
            }

            // Text with a fractional part, such as "2.5", also throws here, so integer keys must
            // be written through the int overload.
            return Convert.ToInt32(value, CultureInfo.InvariantCulture.NumberFormat); 
        }

        public bool? GetValueBool(string Name)
        {
            string value = GetValue(Name);
            if (value == null)
            {
                return null;
            }

            // Parsing ignores case, so "true" and "True" both give true.
            return Convert.ToBoolean(value, CultureInfo.InvariantCulture.NumberFormat);
        }
        
        /// <summary>
        /// Replaces the in-memory document with an empty root and leaves the file untouched until
        /// the next save.
        /// </summary>
        public void ClearSettings()
        {
            mConfigurationXml = LoadDefaultConfiguration();
        }

        /// <summary>
        /// Copies every entry into a new table keyed by name; two elements with the same name make
        /// Hashtable.Add throw, whereas GetValue would just take the first.
        /// </summary>
        public Hashtable GetSettings()
        {
            XmlNodeList List = mConfigurationXml.SelectNodes(usercfg);
            Hashtable SettingsTable = new Hashtable(List.Count);
            foreach (XmlNode Item in List)
            {
                SettingsTable.Add(Item.Attributes.GetNamedItem(name).Value, Item.Attributes.GetNamedItem(value).Value);
            }
            return SettingsTable;
        }

        /// <summary>
        /// Writes the current document over the user configuration file; SetValue saves through
        /// here, while Dispose calls the private helper directly.
        /// </summary>
        public void SaveConfiguration()
        {
            SaveConfiguration(mConfigurationXml, ManagedCore.ConfigurationEnvironment.UserConfigurationFile);
        }

        /// <summary>
        /// Opens the file read-only; only FileNotFoundException falls back to the empty default, so
        /// a malformed file makes Document.Load throw.
        /// </summary>
        private static XmlDocument LoadConfiguration()
        {
            IsolatedStorageFileStream stream;
            try
            {
                stream = new IsolatedStorageFileStream(ManagedCore.ConfigurationEnvironment.UserConfigurationFile, FileMode.Open, FileAccess.Read);
            }
            catch (System.IO.FileNotFoundException)
            {
                return LoadDefaultConfiguration();
            }
            XmlDocument Document = new XmlDocument();
            XmlTextReader Reader = new XmlTextReader(stream);
            // With no resolver, the reader fetches no external DTDs or entities that the file
            // references.
            Reader.XmlResolver = null;
            Document.Load(Reader);
            Reader.Close();
            stream.Close();
            return Document;
        }

        /// <summary>
        /// Builds a document holding only the empty configuration root, ready for SetValue to
        /// append add elements under it.
        /// </summary>
        private static XmlDocument LoadDefaultConfiguration()
        {
            XmlDocument Document = new XmlDocument();
            Document.CreateXmlDeclaration(version, UTF8, null);
            XmlElement Root = Document.CreateElement(configtimestamp);
            Document.AppendChild(Root);
            return Document;
        }

        private static void SaveConfiguration(XmlDocument Document, string FileName)
        {
            IsolatedStorageFileStream stream = new IsolatedStorageFileStream(FileName, FileMode.OpenOrCreate, FileAccess.Write);
            // OpenOrCreate keeps the existing bytes, so the stream is truncated first; otherwise a
            // shorter document would leave old trailing bytes and an unreadable file.
            stream.SetLength(0);
            // UnicodeEncoding writes the file as UTF-16.
            XmlTextWriter Writer = new XmlTextWriter(stream, new UnicodeEncoding());
            Document.Save(Writer);
            Writer.Close();
            stream.Close();
        }

        /// <summary>
        /// Disposing saves the in-memory document, which is how RemoveValue and ClearSettings
        /// changes reach the file when nothing else saves.
        /// </summary>
        public void Dispose()
        {
            SaveConfiguration(mConfigurationXml, ManagedCore.ConfigurationEnvironment.UserConfigurationFile);
        }
    }
}
