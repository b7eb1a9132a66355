/*
 * Writes one system/context value to L_ApplicationContext and then puts it in the shared cache,
 * either when run directly or when queued as a processing thread item.
 */
using DataAccess = BraneRio;
using Evvinia.Utils;

namespace Evvinia.CEApp
{
	// Thread item that saves a new application recording
	public class AppRecordingWriter : IThreadItem
	{
		SimpleCache<string> recordingCache;
		string cacheKey;

		// Context and context data to use
		string ctxKey;
		string ctxSystem;
		string ctxValue;

		public AppRecordingWriter(string system, string context, string value, SimpleCache<string> cache, string key)
		{
			ctxSystem = system;
			ctxKey = context;
			ctxValue = value;
			recordingCache = cache;
			cacheKey = key;
		}

		public string Name
		{
			get { return @"AppRecordingBackgroundSaver"; }
		}

		public ThreadType ThreadType
		{
			get { return ThreadType.Processing; }
		}

		public void Invoke()
		{
			// When the table is missing, nothing is saved and the cache keeps its old value.
			if (AppRecording.Available)
			{
				// Store/update value in database
				DataAccess.LApplicationContext context = new DataAccess.LApplicationContext();
				// When no row exists for the pair, the key fields are set so that Save stores a
				// new row.
				if (!context.LoadByPrimaryKey(ctxSystem, ctxKey))
				{
					context.System = ctxSystem;
					context.Context = ctxKey;
				}
				context.Value = ctxValue;
				context.Save();

				// Update cache
				recordingCache.Add(cacheKey, context.Value);
			}
		}
	}
}
