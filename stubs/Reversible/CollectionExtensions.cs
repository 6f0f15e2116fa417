// Stand-in for the outside undo/redo library "Reversible" (namespace Reversible.Extensions):
// collection changes recorded in the open transaction so that undo and redo can revert and replay
// them. Outside a transaction they are plain collection changes.
using System.Collections.ObjectModel;

namespace Reversible.Extensions
{
    public static class CollectionExtensions
    {
        public static void Add_Reversible<T>(this ObservableCollection<T> collection, T item)
        {
            collection.Add(item);
            int index = collection.Count - 1;
            Transaction.Record(() => collection.RemoveAt(index), () => collection.Insert(index, item));
        }

        public static void Insert_Reversible<T>(this ObservableCollection<T> collection, int index, T item)
        {
            collection.Insert(index, item);
            Transaction.Record(() => collection.RemoveAt(index), () => collection.Insert(index, item));
        }

        public static bool Remove_Reversible<T>(this ObservableCollection<T> collection, T item)
        {
            int index = collection.IndexOf(item);
            if (index < 0)
                return false;
            collection.RemoveAt(index);
            Transaction.Record(() => collection.Insert(index, item), () => collection.RemoveAt(index));
            return true;
        }
    }
}
