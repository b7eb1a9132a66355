/*
 * Concrete entity for one inventory item status quantity row. It takes its metadata from
 * CInventoryItemStatusQuantityMetadata and supplies a lazily built query, already hooked to this
 * entity, that the base class uses for dynamic loading through GetDynamicQuery.
 */
using System.Collections.Generic;
using System.Data;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class CInventoryItemStatusQuantity : esCInventoryItemStatusQuantity
	{
		/// <summary>
		/// Returns an empty list, so this entity exposes no hierarchical child properties.
		/// </summary>
		protected override List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();
			return props;
		}

		protected override void ApplyPreSaveKeys()
		{
		}

		protected override void ApplyPostSaveKeys()
		{
		}

		protected override void ApplyPostOneSaveKeys()
		{
		}

		public CInventoryItemStatusQuantity()
		{
	
		}
	
		public CInventoryItemStatusQuantity(DataRow row) : base(row)
		{
	
		}

		override protected IMetadata Meta
		{
			get
			{
				return CInventoryItemStatusQuantityMetadata.Meta();
			}
		}

		override protected esCInventoryItemStatusQuantityQuery GetDynamicQuery()
		{
			return this.Query;
		}

		public CInventoryItemStatusQuantityQuery Query
		{
			get
			{
				// Created on first access and hooked through InitQuery so its results fill this
				// entity; QueryReset clears it so the next access builds a fresh query.
				if (this.query == null)
				{
					this.query = new CInventoryItemStatusQuantityQuery();
					this.InitQuery(this.query);
				}

				return this.query;
			}
		}

		public void QueryReset()
		{
			this.query = null;
		}

		public bool Load(CInventoryItemStatusQuantityQuery query)
		{
			// Replaces the cached query with the caller's and wires it to this entity, so the
			// Query property returns it for the load.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		private CInventoryItemStatusQuantityQuery query;
	}
}
