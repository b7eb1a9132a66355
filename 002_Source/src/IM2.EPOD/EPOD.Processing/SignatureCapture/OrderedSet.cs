/*
 * Keeps a set of distinct items in first-insertion order. It pairs a List, which holds the order
 * and serves enumeration, Count and CopyTo, with a HashSet, which answers membership. Every
 * mutating method updates both so they hold the same items.
 */
using System.Collections;
using System.Collections.Generic;

namespace Evvinia.Utils
{
    /// <summary>
    /// A set that keeps its items in the order they were first added.
    /// </summary>
    public class OrderedSet<T> : ICollection<T>
    {
        private readonly List<T> items = new List<T>();
        private readonly HashSet<T> members = new HashSet<T>();

        public void Add(T item)
        {
            // HashSet.Add returns false for a duplicate, so re-adding an item keeps its first
            // position and the list never gets a second copy.
            if (members.Add(item))
                items.Add(item);
        }

        public void Clear()
        {
            items.Clear();
            members.Clear();
        }

        public bool Contains(T item)
        {
            return members.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            items.CopyTo(array, arrayIndex);
        }

        public bool Remove(T item)
        {
            return members.Remove(item) && items.Remove(item);
        }

        public int Count
        {
            get { return items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
