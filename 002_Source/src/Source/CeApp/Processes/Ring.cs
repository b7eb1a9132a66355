using System.Collections.Generic;

namespace Evvinia.Utils
{
    /// <summary>
    /// A list read round in a circle: Next moves on from the last item back to the first.
    /// </summary>
    public class Ring<T>
    {
        private readonly List<T> items = new List<T>();
        private int position;

        public void Add(T item)
        {
            items.Add(item);
        }

        public T Current
        {
            get { return items.Count == 0 ? default(T) : items[position]; }
        }

        public T Next()
        {
            if (items.Count == 0)
                return default(T);
            position = (position + 1) % items.Count;
            return items[position];
        }
    }
}
