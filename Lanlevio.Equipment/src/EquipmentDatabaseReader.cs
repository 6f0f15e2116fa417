using System.Collections.Generic;
using System.Data.OleDb;

namespace Lanlevio.Equipment
{
    /// <summary>
    /// Base reader over a workbook opened through the Jet OLE DB provider. Each sheet is queried as
    /// a table by its bracketed name.
    /// </summary>
    public class EquipmentDatabaseReader
    {
        protected OleDbConnection dbConnection;

        protected EquipmentDatabaseReader(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; set; }

        /// <summary>
        /// Returns false instead of throwing when the file cannot be opened. Any partly created
        /// connection is closed and cleared, so a later call starts fresh.
        /// </summary>
        public bool OpenConnection()
        {
            try
            {
                string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + FilePath + ";Extended Properties=Excel 8.0;";
                dbConnection = new OleDbConnection(connectionString);
                dbConnection.Open();
            }

            catch
            {
                CloseConnection();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Can be called more than once. After it runs, dbConnection is null, so OpenConnection
        /// must be called again before Execute.
        /// </summary>
        public void CloseConnection()
        {
            if (dbConnection != null)
            {
                dbConnection.Close();
                dbConnection = null;
            }
        }

        public List<Manufacturer> ReadManufacturers()
        {
            using (var dataReader = Execute("SELECT * FROM [Manufacturer]"))
            {
                List<Manufacturer> manufacturers = new List<Manufacturer>();
                while (dataReader.Read())
                {
                    // These casts throw on an empty cell or a cell of another type; such rows are
                    // not skipped.
                    int managerId = (int)(double)dataReader["ManufacturerId"];
                    string name = (string)dataReader["Manufacturer"];
                    manufacturers.Add(new Manufacturer(managerId, name));
                }

                return manufacturers;
            }
        }

        public List<Model> ReadModels()
        {
            using (var dataReader = Execute("SELECT * FROM [Model]"))
            {
                List<Model> models = new List<Model>();
                while (dataReader.Read())
                {
                    int modelId = (int)(double)dataReader["ModelId"];
                    int manufacturerId = (int)(double)dataReader["ManufacturerId"];
                    string name = (string)dataReader["Model"];
                    models.Add(new Model(modelId, manufacturerId, name));
                }

                return models;
            }
        }

        /// <summary>
        /// Requires an open connection. The caller owns the returned reader and must dispose it.
        /// </summary>
        protected OleDbDataReader Execute(string query)
        {
            using (var command = dbConnection.CreateCommand())
            {
                command.CommandText = query;
                return command.ExecuteReader();
            }
        }
    }
}
