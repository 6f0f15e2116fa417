using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ManagedCore
{
    /// <summary>
    /// Base of the module and inverter catalogues: the records by manufacturer, and the one custom
    /// record the user has chosen (a dependency property, so the dialogs can bind to it).
    /// </summary>
    public abstract class EquipmentDatabase : DependencyObject
    {
        public static readonly DependencyProperty CustomEquipmentProperty =
            DependencyProperty.Register("CustomEquipment", typeof(Equipment), typeof(EquipmentDatabase));

        protected readonly Dictionary<string, List<Equipment>> mManufacturerDictionary = new Dictionary<string, List<Equipment>>();

        public Equipment CustomEquipment
        {
            get { return (Equipment)GetValue(CustomEquipmentProperty); }
            set { SetValue(CustomEquipmentProperty, value); }
        }

        public abstract Equipment.EquipmentType EquipmentType { get; }

        public abstract int NumberFields { get; }

        protected abstract Equipment CreateEquipment();

        /// <summary>
        /// The manufacturers in name order (the equipment chooser's list).
        /// </summary>
        public List<string> Manufacturers
        {
            get { return mManufacturerDictionary.Keys.OrderBy(m => m, System.StringComparer.Ordinal).ToList(); }
        }

        /// <summary>
        /// The records of the manufacturer, sorted by model, or null when there is none.
        /// </summary>
        public List<Equipment> GetEquipmentOfManufacturer(string manufacturer)
        {
            List<Equipment> equipment;
            return mManufacturerDictionary.TryGetValue(manufacturer, out equipment) ? equipment : null;
        }

        public Equipment GetEquipmentViaManufacturerAndModel(string manufacturer, string model)
        {
            List<Equipment> equipment = GetEquipmentOfManufacturer(manufacturer);
            return equipment == null ? null : equipment.FirstOrDefault(e => e.Model == model);
        }

        /// <summary>
        /// The first model of the first manufacturer in name order, or null for an empty catalogue.
        /// </summary>
        public Equipment GetDefaultEquipment()
        {
            string manufacturer = mManufacturerDictionary.Keys.OrderBy(m => m, System.StringComparer.Ordinal).FirstOrDefault();
            return manufacturer == null ? null : mManufacturerDictionary[manufacturer].FirstOrDefault();
        }
    }
}
