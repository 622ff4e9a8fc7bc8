using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Aura.Extensions
{
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// Adds the items one by one, in order, so each raises its own change notification.
        /// </summary>
        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                collection.Add(item);
            }
        }
    }
}
