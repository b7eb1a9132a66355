/*
 * An enumerable set of entities that also looks up each one by its string id.
 */
using System.Collections.Generic;
using System.Collections;

namespace Evvinia.CEApp
{
    public interface IEntityCache<TEntity> : IEnumerable<TEntity>
    {
        TEntity this[string id] { get; }
    }
}
