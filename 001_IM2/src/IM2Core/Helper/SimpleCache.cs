using System;
using System.Collections.Generic;

namespace Evvinia.Utils
{
	/// <summary>
	/// A cache of values by key, filled on first use by the populate delegate (which calls Add and
	/// returns true once the cache is complete; false leaves it to be filled on the next use).
	/// </summary>
	public class SimpleCache<T>
	{
		private readonly Func<object, bool> populate;
		private readonly Dictionary<string, T> items = new Dictionary<string, T>();
		private readonly object sync = new object();
		private bool populated;
		private bool populating;

		public SimpleCache(Func<object, bool> populate)
		{
			this.populate = populate;
		}

		private void EnsurePopulated()
		{
			if (populated || populating)
				return;
			populating = true;
			try
			{
				populated = populate(null);
			}
			finally
			{
				populating = false;
			}
		}

		public bool TryGet(string key, out T value)
		{
			lock (sync)
			{
				EnsurePopulated();
				return items.TryGetValue(key, out value);
			}
		}

		public void Add(string key, T value)
		{
			lock (sync)
			{
				items[key] = value;
			}
		}

		public void Remove(string key)
		{
			lock (sync)
			{
				items.Remove(key);
			}
		}

		public void Invalidate()
		{
			lock (sync)
			{
				items.Clear();
				populated = false;
			}
		}

		public IEnumerable<T> GetEnumerable()
		{
			lock (sync)
			{
				EnsurePopulated();
				return new List<T>(items.Values);
			}
		}
	}
}
