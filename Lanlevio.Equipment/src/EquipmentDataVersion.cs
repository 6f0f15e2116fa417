using System;
using System.Xml.Serialization;

namespace Lanlevio.Equipment
{
    /// <summary>
    /// The EquipmentDataVersion class corresponds to the equipment database version.
    /// </summary>
    [Serializable()]
    [XmlRoot("EquipmentDataVersion")]
    public class EquipmentDataVersion
    {
        #region member fields

        private int _major;
        private int _minor;
        private int _revision;

        #endregion

        #region initialization methods

        public EquipmentDataVersion()
        {
        }
        #endregion

        #region methods
        /// <summary>
        /// Returns true if both EquipDataVersions have the same major version number
        /// </summary>
        public bool IsCompatibility(EquipmentDataVersion ver)
        {
            // Only the major number decides compatibility. Minor and revision differences are
            // ignored.
            return this.Major == ver.Major ? true : false;
        }
        /// <summary>
        /// Returns true if this version is greater to the input version or else it return false.
        /// </summary>
        public bool IsGreater(EquipmentDataVersion ver)
        {
            // A null argument throws NullReferenceException.
            if (this.Major == ver.Major)
            {
                if (this.Minor != ver.Minor)
                {
                    return this.Minor > ver.Minor ? true : false;
                }
                else
                {
                    return this.Revision > ver.Revision ? true : false;
                }
            }
            else
            {
                return this.Major > ver.Major ? true : false;
            }
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets or sets the Major
        /// </summary>
        [XmlElement("Major")]
        public int Major
        {
            get { return _major; }
            set
            {
                _major = value;
            }
        }
        /// <summary>
        /// Gets or sets the Minor
        /// </summary>
        [XmlElement("Minor")]
        public int Minor
        {
            get { return _minor; }
            set
            {
                _minor = value;
            }
        }
        /// <summary>
        /// Gets or sets the Revision
        /// </summary>
        [XmlElement("Revision")]
        public int Revision
        {
            get { return _revision; }
            set
            {
                _revision = value;
            }
        }
        #endregion
    }
}
