/*
 * Serializable abstract root that the generated query classes extend for EntitySpaces dynamic
 * query behavior.
 */
using System;
using System.Xml.Serialization;


using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	[Serializable]
	public abstract class QueryBase : EntitySpaces.Interfaces.esDynamicQuery
	{
		protected QueryBase() : base()
		{
		}
	}
}
