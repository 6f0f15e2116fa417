/*
 * Pairs an id with a manufacturer id and a name; all three properties stay settable after
 * construction.
 */
namespace Lanlevio.Equipment
{
	public class Model
	{
		public Model(int id, int manufacturerId, string name)
		{
			Id = id;
			ManufacturerId = manufacturerId;
			Name = name;
		}

		public int Id { get; set; }
		public int ManufacturerId { get; set; }
		public string Name { get; set; }
	} // end Model
} // end Lanlevio.Equipment
