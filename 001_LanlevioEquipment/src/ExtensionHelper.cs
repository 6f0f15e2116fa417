using System;
using System.Data.OleDb;

namespace Lanlevio.Equipment
{
	public static class ExtensionHelper
	{
		/// <summary>
		/// Returns default(T) for DBNull, so a nullable T yields null but a value type such as int
		/// yields zero; the cast throws when the stored type differs from T.
		/// </summary>
		public static T GetValueOrNull<T>(this OleDbDataReader reader, string columnName)
		{
			object o = reader[columnName];
			if (o is DBNull)
			{
				return (default(T));
			}

			return ((T)o);
		}
	}
}
