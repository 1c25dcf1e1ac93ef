// Stand-in for EnhancedScroller's SmallList<T> (EnhancedUI): a plain growable list of items with
// Add, Count, an indexer and Clear.
using System.Collections.Generic;

namespace EnhancedUI
{
    public class SmallList<T>
    {
        readonly List<T> items = new List<T>();

        public int Count { get { return items.Count; } }
        public T this[int index] { get { return items[index]; } set { items[index] = value; } }
        public void Add(T item) { items.Add(item); }
        public void Clear() { items.Clear(); }
    }
}
