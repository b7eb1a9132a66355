using System;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using Evvinia.CEApp.EventHandlers;
using Evvinia.Utils;
using BraneRio;

namespace Evvinia.CEApp
{
    /// <summary>
    /// Implements a general purpose cache for caching database entities that do not
    /// change while we are running a job list. The cache functions by creating a simple
    /// cache for each type of collection that is registered, using the identifier of each
    /// entity as the key for the cache.
    /// </summary>
    public partial class EntityCacheManager : IReferenceDataHandler
    {
        /// <summary>
        /// A cache of other caches, indexed by the type of the entity that each
        /// underlying cache is caching
        /// </summary>
        private readonly Dictionary<Type, EntityCache> publicCaches;

        private readonly List<EntityCache> privateCaches;

        public EntityCacheManager()
        {
            publicCaches = new Dictionary<Type, EntityCache>();
            privateCaches = new List<EntityCache>();
            RegisterBaseEntityCaches();
        }

        private void RegisterBaseEntityCaches()
        {
        }

        public void Register<TEntity, TEntityCollection>(Func<bool> isSchemeAvailable, Func<TEntity, string> getIdentifier)
            where TEntityCollection : BraneRio.CollectionBase, IEnumerable<TEntity>, new()
        {
            if (!publicCaches.ContainsKey(typeof(TEntity)))
            {
                var cache = new EntityCache<TEntity, TEntityCollection>(isSchemeAvailable, getIdentifier);
                publicCaches[typeof(TEntity)] = cache;
                privateCaches.Add(cache);
            }
        }

        public IEntityCache<TEntity> Register<TEntity, TEntityCollection, TEntityQuery>(Func<bool> isSchemeAvailable, Func<TEntity, string> getIdentifier, Func<TEntityQuery, esComparison> whereClause)
            where TEntityCollection : BraneRio.CollectionBase, IEnumerable<TEntity>, new()
            where TEntityQuery : esDynamicQuery
        {
            var cache = new EntityCache<TEntity, TEntityCollection>(isSchemeAvailable, getIdentifier,
                q => whereClause((TEntityQuery)q));
            privateCaches.Add(cache);
            return cache;
        }

        private void Reload()
        {
            foreach (var cache in privateCaches)
                cache.Reload();
        }

        public IEntityCache<TEntity> GetCache<TEntity>()
        {
            return (IEntityCache<TEntity>)publicCaches[typeof(TEntity)];
        }

        #region IReferenceDataHandler Members

        public void Initialise(bool referenceDataAvailable)
        {
            Reload();
        }

        public void Reload(bool referenceDataAvailable)
        {
            Reload();
        }

        #endregion

        #region Nested type: EntityCache

        private abstract class EntityCache
        {
            internal abstract void Reload();

            public abstract object Get(string id);
        }

        #endregion

        #region Nested type: EntityCache<TEntity, TEntityCollection>

        private partial class EntityCache<TEntity, TEntityCollection> : EntityCache,
                                                                IEntityCache<TEntity>, IEnumerable<TEntity>, IEnumerable where TEntityCollection : BraneRio.CollectionBase, IEnumerable<TEntity>, new()
        {
            /// <summary>
            /// The underlying cache that maintains the cachd object references
            /// </summary>
            private readonly SimpleCache<TEntity> cache;

            private readonly Func<bool> isSchemeAvailable;
            private readonly Func<TEntity, string> getIdentifier;

            internal EntityCache(Func<bool> isSchemeAvailable, Func<TEntity, string> getIdentifier)
                : this(isSchemeAvailable, getIdentifier, null)
            {
            }

            /// <summary>
            /// Initialises the object with a delegate that works out how to construct a collection of
            /// the entity type, and some information that enable the cache to run.
            /// </summary>
            /// <param name="isSchemeAvailable">Determines if this cache can be run (probably due to a database
            /// scheme not being present).</param>
            /// <param name="getIdentifier">How to work out the identifier that will facilitate the caching.</param>
            /// <param name="whereClause">An optional filtering clause</param>
            internal EntityCache(Func<bool> isSchemeAvailable, Func<TEntity, string> getIdentifier, Func<esDynamicQuery, esComparison> whereClause)
            {
                this.isSchemeAvailable = isSchemeAvailable;
                this.getIdentifier = getIdentifier;

                cache = new SimpleCache<TEntity>(o => PopulateCache(whereClause));
            }

            internal override void Reload()
            {
                cache.Invalidate();
            }

            #region IEntityCache<TEntity> Members

            public TEntity this[string id]
            {
                get
                {
                    TEntity result;
                    cache.TryGet(id, out result);
                    return result;
                }
            }

            public override object Get(string id)
            {
                return this[id];
            }

            public IEnumerator<TEntity> GetEnumerator()
            {
                return cache.GetEnumerable().GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            #endregion
        }

        #endregion
    }
}
