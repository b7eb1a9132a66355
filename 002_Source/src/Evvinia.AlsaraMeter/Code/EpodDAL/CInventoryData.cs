/*
 * Concrete single-record inventory data entity. It supplies the metadata and one lazily created
 * query, which the base class's dynamic primary-key load and Load(query) both run against.
 * Hierarchical properties are left empty and the save-key hooks do nothing.
 */
using System.Data;
using System.Collections.Generic;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	public class CInventoryData : esCInventoryData
	{
		protected override System.Collections.Generic.List<EntitySpaces.Core.esPropertyDescriptor> GetHierarchicalProperties()
		{
			List<EntitySpaces.Core.esPropertyDescriptor> props = new List<EntitySpaces.Core.esPropertyDescriptor>();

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

		#region Constructors
		public CInventoryData() 
			: base()
		{
		}

		public CInventoryData(DataRow row) 
			: base(row)
		{
		}
		#endregion

		#region Dynamic Query Properties

		override protected IMetadata Meta
		{
			get
			{
				return CInventoryDataMetadata.Meta();
			}
		}

		/// <summary>
		/// Overrides the base version that returns null. This gives LoadByPrimaryKeyDynamic a query
		/// that InitQuery has wired to this entity and its connection.
		/// </summary>
		override protected esCInventoryDataQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new CInventoryDataQuery();
				this.InitQuery(query);
			}

			return query;
		}

		public CInventoryDataQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new CInventoryDataQuery();
					this.InitQuery(this.query);
				}

				return this.query;
			}
		}

		public void QueryReset()
		{
			this.query = null;
		}


		/// <summary>
		/// After InitQuery, the loaded rows populate this entity. A result of more than one row
		/// makes OnQueryLoaded throw.
		/// </summary>
		public bool Load(CInventoryDataQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
	

		#endregion		
		private CInventoryDataQuery query;
	}
}
