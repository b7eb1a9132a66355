using System;
using System.Collections.Generic;

namespace Evvinia.Utils
{
    /// <summary>
    /// A dictionary whose indexer, for a key it does not hold, adds and returns a new value
    /// (made by the given factory, or the type's default).
    /// </summary>
    public class DefaultingDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IDictionary<TKey, TValue>
    {
        private readonly Func<TValue> createValue;

        public DefaultingDictionary()
            : this(() => default(TValue))
        {
        }

        public DefaultingDictionary(Func<TValue> createValue)
        {
            this.createValue = createValue;
        }

        public new TValue this[TKey key]
        {
            get
            {
                TValue value;
                if (!TryGetValue(key, out value))
                {
                    value = createValue();
                    base[key] = value;
                }
                return value;
            }
            set { base[key] = value; }
        }
    }
}
