/*
 * Keeps application settings as string values keyed by a system and context pair, stored in
 * L_ApplicationContext and mirrored in a static cache. SetupCache fills the cache with every row,
 * and reads go only to the cache. Saves go through AppRecordingWriter, which writes the row and
 * then updates the cache, either at once or on the thread queue. Deletes remove the cache entries
 * and the rows together.
 */
using Evvinia.Utils;

namespace Evvinia.CEApp
{
	public static class AppRecording
	{
		// Cache of the values currently held in the database
        static SimpleCache<string> cache;

		static AppRecording()
        {
			cache = new SimpleCache<string>(SetupCache);
		}

		public static bool Available
        {
			get { return Synchronization.Client.SyncSchema.TableExists("L_ApplicationContext"); }
		}

		/// <summary>
		/// Returns false without touching the cache when the table does not exist; the collection
		/// is disposed even if loading throws.
		/// </summary>
		private static bool SetupCache(object ignore)
        {
			if (Available)
            {
				BraneRio.LApplicationContextCollection recordings = new BraneRio.LApplicationContextCollection();
    			try
    			{
    				if (recordings.LoadAll())
    				{
    					foreach (BraneRio.LApplicationContext context in recordings)
    					{
    						var contextKey = GenerateLookup(context.System, context.Context);
    						cache.Add(contextKey, context.Value);
    					}
    				}
    			}
    			finally
    			{
    				recordings.Dispose();
    			}
    
    			return true;
			}
			return false;
        }

		// Convert the given pair into a single lookup string
		private static string GenerateLookup(string system, string context)
        {
            // For example, system Sync and context Last give the key Sync|Last.
            return string.Format("{0}|{1}", system, context);
        }

        public static void Save(string System, string Context, string Value)
        {
			AppRecording.Save(System, Context, Value, false);
        }

		public static void Save(string System, string Context, string Value, bool backgroundSave)
        {
			string contextKey = GenerateLookup(System, Context);
			AppRecordingWriter writeContext = new AppRecordingWriter(System, Context, Value, cache, contextKey);

			// A background save returns before the row is written, so a Load right after it may
			// still see the old cached value.
			if (backgroundSave)
            {
				ThreadQueue.Queue(writeContext);
			}
            else
            {
                writeContext.Invoke();
			}
		}

		public static void Save(string system, string context, System.DateTime value)
        {
			// The u pattern matches the one LoadDateTime parses, so values saved here can be read
			// back by it.
			AppRecording.Save(system, context, value.ToString("u"));
		}

        /// <summary>
        /// Reads only the cache; null means the pair is not cached.
        /// </summary>
        public static string Load(string System, string Context)
        {
            string value;
			string storeKey = GenerateLookup(System, Context);
			if (cache.TryGet(storeKey, out value))
			{
				return value;
			}
			else
			{
				return null;
			}
        }

        public static string Load(string System, string Context, string DefaultValue)
        {
            string value;
			string storeKey = GenerateLookup(System, Context);
			if (cache.TryGet(storeKey, out value))
			{
				return value;
			}
			else
			{
				return DefaultValue;
			}
        }

		public static System.DateTime LoadDateTime(string system, string context, System.DateTime defaultValue)
        {
			// A missing value, or one that does not parse with the u pattern, leaves defaultValue
			// as the result.
			string value = Load(system, context, null);
			System.DateTime retval = defaultValue;
			if (value != null)
            {
				try
				{
					retval = System.DateTime.ParseExact(value,
						"u",
						System.Globalization.CultureInfo.InvariantCulture,
						System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal);
				}
				catch (System.FormatException)
				{
				}
			}
			return retval;
        }

        public static bool TryLoad(string System, string Context, out string Value)
        {
			string contextKey = GenerateLookup(System, Context);
			return cache.TryGet(contextKey, out Value);
        }

        public static void Delete(string System, string Context)
        {
			// Delete entry from database
			BraneRio.LApplicationContext context = new BraneRio.LApplicationContext();
			if (context.LoadByPrimaryKey(System, Context))
            {
                // The cache entry is removed before the row is deleted; when no row exists, the
                // cache is left unchanged.
                string contextKey = GenerateLookup(context.System, context.Context);
    			cache.Remove(contextKey);

    			context.MarkAsDeleted();
    			context.Save();
			}
        }

        public static void Delete(string System)
        {
			// Delete entry from database
			BraneRio.LApplicationContextQuery query = new BraneRio.LApplicationContextQuery();
			query.Where(query.System == System);
			BraneRio.LApplicationContextCollection contexts = new BraneRio.LApplicationContextCollection();
			try
            {
    			contexts.Load(query);
    			// All rows for the system are marked first, then their cache keys are removed, and
    			// they are deleted in one Save; disposal runs even on failure.
    			contexts.MarkAllAsDeleted();
    
    			foreach (BraneRio.LApplicationContext context in contexts)
    			{
    				string contextKey = GenerateLookup(context.System, context.Context);
    				cache.Remove(contextKey);
    			}
    			contexts.Save();
			}
            finally
            {
                contexts.Dispose();
            }
        }
    }
}
