/*
 * Holds one U_ItemData record, with its column metadata taken from the UItemDataMetadata
 * singleton. Query and GetDynamicQuery share one private query field and create it on first use.
 * InitQuery ties that query to this entity, so loading the query fills this entity. QueryReset
 * clears the field so the next access builds a new query, and Load(query) swaps in a query
 * supplied by the caller.
 */
using System.Data;
using System.Data.Common;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class UItemData : esUItemData
	{		
		/// <summary>
		/// Returns an empty list, so this entity exposes no hierarchical child properties.
		/// </summary>
		protected override List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();

			return props;
		}

		#region ApplyOrphans
		protected override void ApplyPreSaveKeys()
		{
		}

		protected override void ApplyPostSaveKeys()
		{
		}

		protected override void ApplyPostOneSaveKeys()
		{
		}
        #endregion

		public UItemData()
		{
		}

		public UItemData(DataRow row)
			: base(row)
		{
		}

		protected override IMetadata Meta
		{
			get
			{
				return UItemDataMetadata.Meta();
			}
		}

		protected override esUItemDataQuery GetDynamicQuery()
		{
			// Same lazy creation as Query below, so the base class's primary-key loading and
			// callers of Query use one shared query object.
			if (this.query == null)
			{
				this.query = new UItemDataQuery();
				this.InitQuery(query);
			}
			return this.query;
		}

		#region Query Logic

		public UItemDataQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new UItemDataQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}

		public void QueryReset()
		{
			this.query = null;
		}

		public bool Load(UItemDataQuery query)
		{
			// The caller's query replaces any cached one and is wired by InitQuery before it
			// loads, so the loaded rows fill this entity through OnQueryLoaded. Query then returns
			// this same object because the field is no longer null.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		#endregion

		private UItemDataQuery query;
	}
}
