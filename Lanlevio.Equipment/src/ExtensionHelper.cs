using System;
using System.Data.OleDb;

namespace Lanlevio.Equipment
{
	public static class ExtensionHelper
	{
		/// <summary>
		/// Returns default(T) for DBNull, so a nullable T yields null but a value type such as int
		/// yields zero; another stored type is converted to T, as the workbook gives every number
		/// as a double.
		/// </summary>
		public static T GetValueOrNull<T>(this OleDbDataReader reader, string columnName)
		{
			object o = reader[columnName];
			if (o is DBNull)
			{
				return (default(T));
			}

			return ((T)Convert.ChangeType(o, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T)));
		}
	}
}
