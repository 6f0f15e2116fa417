using System.Xml.Serialization;

namespace Lanlevio.Equipment
{
    /// <summary>
    /// This class captures the reflections for the Manufacturer DataBase Table.
    /// </summary>
    public class Manufacturer
    {
        #region member fields
        // The Id and Name corresponds to the columns of the Manufacturer data base table..
        private int _id;
        private string _name;
        #endregion

        #region initialization methods
        public Manufacturer(int id, string name)
        {
            this.Id = id;
            this.Name = name;
        }
        #endregion

        #region properties
        public int Id
        {
            get { return _id; }
            set
            {
                _id = value;
            }
        }
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
            }
        }
        #endregion
    }
}
