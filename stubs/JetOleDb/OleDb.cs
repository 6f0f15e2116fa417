// Stands in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0, "Excel 8.0") behind
// System.Data.OleDb: Open reads the workbook named by Data Source with ExcelDataReader, copies each
// sheet into a table of an in-memory SQLite database (its first row the column names) and the
// commands run their query text there.
using System;
using System.IO;
using System.Linq;
using ExcelDataReader;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
	public class OleDbConnection
	{
		readonly string dataSource;
		internal SqliteConnection Database;

		public OleDbConnection(string connectionString)
		{
			// Only Data Source is read. The stub ignores Provider and Extended Properties, so
			// HDR=No, which makes Jet read the first row as data, has no effect.
			dataSource = connectionString.Split(';').Select(part => part.Split(new[] { '=' }, 2))
				.Where(pair => pair.Length == 2 && pair[0].Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
				.Select(pair => pair[1].Trim()).FirstOrDefault();
		}

		public void Open()
		{
			using (var stream = File.OpenRead(dataSource))
			using (var workbook = ExcelReaderFactory.CreateReader(stream))
			{
				Database = new SqliteConnection("Data Source=:memory:");
				Database.Open();
				do
				{
					if (!workbook.Read())
						continue;
					var columns = Enumerable.Range(0, workbook.FieldCount)
						.Select(i => Quote(Convert.ToString(workbook.GetValue(i)) is string name && name != "" ? name : "F" + (i + 1))).ToArray();
					Run("CREATE TABLE " + Quote(workbook.Name) + " (" + string.Join(", ", columns) + ")");
					using (var insert = Database.CreateCommand())
					{
						insert.CommandText = "INSERT INTO " + Quote(workbook.Name) + " VALUES (" + string.Join(", ", columns.Select((c, i) => "@p" + i)) + ")";
						for (int i = 0; i < columns.Length; i++)
							insert.Parameters.Add(new SqliteParameter("@p" + i, null));
						while (workbook.Read())
						{
							for (int i = 0; i < columns.Length; i++)
								insert.Parameters[i].Value = workbook.GetValue(i) ?? DBNull.Value;
							insert.ExecuteNonQuery();
						}
					}
				}
				while (workbook.NextResult());
			}
		}

		public void Close()
		{
			Database?.Dispose();
			Database = null;
		}

		public OleDbCommand CreateCommand()
		{
			return new OleDbCommand(this);
		}

		static string Quote(string name)
		{
			return "\"" + name.Replace("\"", "\"\"") + "\"";
		}

		void Run(string sql)
		{
			using (var command = Database.CreateCommand())
			{
				command.CommandText = sql;
				command.ExecuteNonQuery();
			}
		}
	}

	public class OleDbCommand : IDisposable
	{
		readonly OleDbConnection connection;

		internal OleDbCommand(OleDbConnection connection)
		{
			this.connection = connection;
		}

		public string CommandText { get; set; }

		public OleDbDataReader ExecuteReader()
		{
			var command = connection.Database.CreateCommand();
			command.CommandText = CommandText;
			return new OleDbDataReader(command);
		}

		public void Dispose()
		{
		}
	}

	public class OleDbDataReader : IDisposable
	{
		readonly SqliteCommand command;
		readonly SqliteDataReader reader;

		internal OleDbDataReader(SqliteCommand command)
		{
			this.command = command;
			reader = command.ExecuteReader();
		}

		public object this[string name] => reader[name];

		public bool Read()
		{
			return reader.Read();
		}

		public void Dispose()
		{
			reader.Dispose();
			command.Dispose();
		}
	}
}
