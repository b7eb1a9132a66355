using System;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

namespace Evvinia.CEApp
{
    public partial class EntityCacheManager
    {
        private partial class EntityCache<TEntity, TEntityCollection>
        {
            /// <summary>
            /// Fills the cache with the entities of the collection (those the where clause selects, when given),
            /// keyed by their identifiers. False (try again later) while the table's schema is not there.
            /// </summary>
            private bool PopulateCache(Func<esDynamicQuery, esComparison> whereClause)
            {
                if (!isSchemeAvailable())
                    return false;

                var collection = new TEntityCollection();
                bool loaded;
                if (whereClause == null)
                {
                    loaded = collection.LoadAll();
                }
                else
                {
                    // the generated collection's own query (its Query property) loads into the collection
                    var query = (esDynamicQuery)collection.GetType().GetProperty("Query").GetValue(collection, null);
                    query.Where(whereClause(query));
                    loaded = query.Load();
                }

                if (loaded)
                {
                    foreach (TEntity entity in collection)
                        cache.Add(getIdentifier(entity), entity);
                }
                return true;
            }
        }
    }
}
