/*
 * Concrete MTaskData entity that lazily builds one query object, caches it and wires it to this
 * entity through InitQuery before any load.
 */
namespace BraneRio
{
	using System.Data;
	using EntitySpaces.Interfaces;
	using Evvinia;
	using Evvinia.CEApp;
	using Evvinia.Resources;

	/// <summary>
	/// Encapsulates the 'MTaskData' table
	/// </summary>

	public partial class MTaskData : esMTaskData
	{
		public MTaskData()
		{
		}

		public MTaskData(DataRow row) : base(row)
		{
		}

		protected override IMetadata Meta => MTaskDataMetadata.Meta();

		protected override esMTaskDataQuery GetDynamicQuery()
		{
			if (query == null)
			{
				query = new MTaskDataQuery();
				InitQuery(query);
			}
			return query;
		}

		public MTaskDataQuery Query
		{
			get
			{
				if (query == null)
				{
					query = new MTaskDataQuery();
					InitQuery(query);
				}
				return query;
			}
		}

		/// <summary>
		/// Clearing the cached query makes the next Query or GetDynamicQuery call build a fresh
		/// one, dropping conditions added to the old one.
		/// </summary>
		public void QueryReset()
		{
			query = null;
		}

		/// <summary>
		/// Adopts a query the caller built, rewires it to this entity and loads it.
		/// </summary>
		public bool Load(MTaskDataQuery query)
		{
			this.query = query;
			InitQuery(this.query);
			return Query.Load();
		}
	}
}
