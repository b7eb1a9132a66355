/*
 * A hash set built on a Dictionary whose values are unused, with null tracked by a separate flag
 * because dictionary keys can't be null. Add, Contains and Remove check for null first and route
 * it to the flag. Count and enumeration add null back, and enumeration yields it first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Evvinia.Utils
{
    public class Set<T> : ICollection<T>
    {
        readonly IDictionary<T, object> map;
        private bool containsNull;

        public Set()
        {
            this.map = new Dictionary<T, object>();
        }

        public Set(IEnumerable<T> source)
            : this()
        {
            foreach (T item in source)
                Add(item);
        }

        /// <summary>
        /// Unlike the parameterless constructor, uses comparer to decide equality of items.
        /// </summary>
        public Set(IEqualityComparer<T> comparer)
        {
            this.map = new Dictionary<T, object>(comparer);
        }

        public virtual IEnumerator<T> GetEnumerator()
        {
            if (!containsNull)
                return this.map.Keys.GetEnumerator();
            return GetEnumeratorWithNull();
        }

        private IEnumerator<T> GetEnumeratorWithNull()
        {
            yield return default(T);
            foreach (T element in this.map.Keys)
                yield return element;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Returns false and leaves the set unchanged for a duplicate; only newly added items
        /// return true.
        /// </summary>
        public virtual bool Add(T item)
        {
            if (Contains(item))
                return false;

            if (IsNull(item))
                this.containsNull = true;
            else
                this.map[item] = null;
            return true;
        }

        public int AddRange(IEnumerable<T> items)
        {
            // Count forces each Add and counts those that returned true, so the result is the
            // number of new items; for example, adding {1, 2, 2} to {1} returns 1.
            return items.Count(item => Add(item));
        }

        static bool IsNull(T item)
        {
            return (object)item == null;
        }

        void ICollection<T>.Add(T item)
        {
            Add(item);
        }

        public virtual void Clear()
        {
            this.containsNull = false;
            this.map.Clear();
        }

        public bool Contains(T item)
        {
            if (IsNull(item))
                return this.containsNull;
            return this.map.ContainsKey(item);
        }

        /// <summary>
        /// Writes items in enumeration order, null first if present; array needs Count free slots
        /// from arrayIndex on.
        /// </summary>
        public void CopyTo(T[] array, int arrayIndex)
        {
            var i = 0;
            foreach (var item in this)
            {
                array[arrayIndex + i] = item;
                i++;
            }
        }

        public virtual bool Remove(T item)
        {
            if (IsNull(item))
            {
                bool result = this.containsNull;
                this.containsNull = false;
                return result;
            }
            return this.map.Remove(item);
        }

        public int Count
        {
            get { return this.map.Count + (this.containsNull ? 1 : 0); }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }
    }
}
