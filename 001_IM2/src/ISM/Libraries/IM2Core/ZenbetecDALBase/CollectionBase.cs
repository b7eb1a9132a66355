/*
 * Serializable abstract base for entity collections, adding nothing to esEntityCollection itself.
 */
using System;
using System.Data.SqlTypes;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;

namespace BraneRio
{
	[Serializable]
	abstract public class CollectionBase : esEntityCollection
    {
        protected CollectionBase()
        {}
	}
}
