using System;
using System.Collections.Generic;

namespace Evvinia.Synchronization.Client
{
	/// <summary>
	/// Basic Interface implemented by all classes that peform synchronisations using our method.
	/// This interface should be implemented by all Business Rules manager classes that are able 
	/// to perform synchronisation. It might be possible to implement it once in a base class and 
	/// have all rules managers inherit it however.
	/// </summary>
    public interface ISyncProfile : IEquatable<ISyncProfile> {
        /// <summary>
        /// Indicates the selected profiles from the enum.
        /// </summary>
        SyncProfiles Profile { get;}
        /// <summary>
        /// Indicates whether the SetNextFilter method has been invoked previously.
        /// </summary>
        bool NextFilterConfigured  { get;}
        /// <summary>
        /// Indicates whether the NextFilter property has already been set and is still the filter configured.
        /// </summary>
        bool CurrentFilterConfigured { get;}
        
        /// <summary>
        /// Invokes the synchronisation.
        /// </summary>
        void Synchronise();
        
        /// <summary>
        /// Sets the next filter. 
        /// </summary>
        void SetNextFilter(SyncFilter filter);

        /// <summary>
        /// Sets the next filter to be a clear out - bypassing the query and ignoring the filter passed in.
        /// </summary>
        void SetNextFilterAsClearOut();

        /// <summary>
        /// Indicates or performs a test if a schema already exists for the DBMS tables.
        /// </summary>
        bool SchemaExists();
        
        /// <summary>
        /// Returns the name of all existing tables in the configured database.
        /// </summary>
        /// <returns></returns>
        IEnumerable<string> GetTableNames();

        /// <summary>
        /// Resets the table schema if possible to force the database to be restructured on the next synchronisation.
        /// </summary>
        void ResetTables();

        /// <summary>
        /// Records notification to the manager that processing should commit and finish at the earliest opportunity.
        /// </summary>
        void MarkAsAbort();

        /// <summary>
        /// Records that a sync attempt has failed (for information display / diagnostic purposes only).
        /// </summary>
        void RecordFailedSync();
    }
    
}
