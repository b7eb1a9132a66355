/*
 * Concrete item entity that supplies metadata and a lazily created, cached dynamic query to
 * esCItemData, plus a set of single-character code constants. Load(query) swaps in a caller-built
 * query and wires it before loading.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	public class CItemData : esCItemData
	{
		/// <summary>
		/// Each constant is a one-character string.
		/// </summary>
		public static class DataEntryMethod
		{
			public const string Scanned = "S";
			public const string ManuallyEntered = "M";
			public const string Defaulted = "D";
			public const string QuantitySupplied = "Q";
			public const string Imported = "I";
		}
		
		#region Nested Entities (none)
		protected override System.Collections.Generic.List<EntitySpaces.Core.esPropertyDescriptor> GetHierarchicalProperties()
		{
			System.Collections.Generic.List<EntitySpaces.Core.esPropertyDescriptor> props = new System.Collections.Generic.List<EntitySpaces.Core.esPropertyDescriptor>();
			return props;
		}
		#endregion

		#region Save

		protected override void ApplyPreSaveKeys() {}
		protected override void ApplyPostSaveKeys() {}
		protected override void ApplyPostOneSaveKeys() {}

		#endregion

		#region Constructors

		public CItemData() {}
		public CItemData(DataRow row) : base(row) {}

		#endregion

		#region Metadata
		protected override IMetadata Meta {
			get {
				return CItemDataMetadata.Meta();
			}
		}
		#endregion

		#region DynamicQuery

		protected override esCItemDataQuery GetDynamicQuery()
		{
			// Built and wired once; because Query returns this same object, conditions added
			// through it build up across calls until QueryReset.
			if (query == null)
			{
				query = new CItemDataQuery();
				base.InitQuery(query);
			}
			
			return query;
		}
		
		public CItemDataQuery Query
		{
			get { return (CItemDataQuery)this.GetDynamicQuery(); }
		}
		
		public void QueryReset()
		{
			// Only clears the cached query; the next GetDynamicQuery call builds and wires a new
			// one.
			query = null;
		}
		
		public bool Load(CItemDataQuery query)
		{
			// The caller's query replaces the cached one and is wired through InitQuery before it
			// loads, so the results land in this entity.
			this.query = query;
			this.InitQuery(this.query);
			
			return this.Query.Load();
		}
		
		private CItemDataQuery query;
		#endregion
	}
}
