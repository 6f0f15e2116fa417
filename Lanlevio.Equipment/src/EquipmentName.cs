namespace Lanlevio.Equipment
{
	public static class EquipmentName
	{
		#region Public Properties
		/// <summary>
		/// Gets the name of the module index file. Can be set via SetDebugMode.
		/// </summary>
		public static string ModuleIndex
		{
			get { return sModuleIndex; }
			private set { sModuleIndex = value; }
		}

		/// <summary>
		/// Gets the name of the module database file. Can be set via SetDebugMode.
		/// </summary>
		public static string ModuleDatabase
		{
			get { return sModuleDatabase; }
			private set { sModuleDatabase = value; }
		}

		/// <summary>
		/// Gets the name of the module database archive file. Can be set via SetDebugMode.
		/// </summary>
		public static string ModuleDatabaseArchive
		{
			get { return sModuleDatabaseArchive; }
			private set { sModuleDatabaseArchive = value; }
		}

		/// <summary>
		/// Gets the name of the inverter index file. Can be set via SetDebugMode.
		/// </summary>
		public static string InverterIndex
		{
			get { return sInverterIndex; }
			private set { sInverterIndex = value; }
		}

		/// <summary>
		/// Gets the name of the inverter database file. Can be set via SetDebugMode.
		/// </summary>
		public static string InverterDatabase
		{
			get { return sInverterDatabase; }
			private set { sInverterDatabase = value; }
		}

		/// <summary>
		/// Gets the name of the inverter database archive file. Can be set via SetDebugMode.
		/// </summary>
		public static string InverterDatabaseArchive
		{
			get { return sInverterDatabaseArchive; }
			private set { sInverterDatabaseArchive = value; }
		}
		#endregion // Public Properties

		/// <summary>
		/// Runs before any property is read, so the names are never null once the class is touched.
		/// </summary>
		static EquipmentName()
		{
			SetDebugMode(false);  // Default to the release version of database
		}

		/// <summary>
		/// Set the file names to either those used for release or those used for
		/// debugging.
		/// </summary>
		public static void SetDebugMode(bool en)
		{
			// Debug names carry the ".dbf" extension while release names are bare; code that
			// builds paths or queries from these must work with both forms.
			if (en)
			{
				ModuleIndex = "MODI.dbf";
				ModuleDatabase = "MOD.dbf";
				ModuleDatabaseArchive = "MODA.dbf";
				InverterIndex = "INVI.dbf";
				InverterDatabase = "INV.dbf";
				InverterDatabaseArchive = "INVA.dbf";
			}
			else
			{
				ModuleIndex = "MODI";
				ModuleDatabase = "MOD";
				ModuleDatabaseArchive = "MODA";
				InverterIndex = "INVI";
				InverterDatabase = "INV";
				InverterDatabaseArchive = "INVA";
			}
		}

		#region Private Variables
		/// <summary>
		/// These stay null only until the static constructor runs.
		/// </summary>
		private static string sModuleIndex = null;
		private static string sModuleDatabase = null;
		private static string sModuleDatabaseArchive = null;
		private static string sInverterIndex = null;
		private static string sInverterDatabase = null;
		private static string sInverterDatabaseArchive = null;
		#endregion Private Variables

	} // end class EquipmentName

} // end namespace Lanlevio.Equipment
