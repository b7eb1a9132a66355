/*
 * Concrete inventory item entity that gives the base class its metadata and a dynamic query
 * created once per instance, and exposes the ItemAttributes text as a parsed XML document.
 * InitQuery wires the query when it is created or supplied; QueryReset drops it so the next access
 * builds a fresh one.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Xml;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	public class CInventoryItemData : esCInventoryItemData
	{
		public static class AttributeName
		{
			public const string ConsignorName = "ConsignorName";
			public const string AdditionalItemInformation = "AdditionalItemInformation";
		}

		#region ItemAttributesXml Property

		private XmlDocument itemAttributesXmlInternal = null;

		public XmlDocument ItemAttributesXml
		{
			get
			{
				// Parsed only on the first read and cached afterwards; null or empty
				// ItemAttributes yields an empty document, and malformed text makes LoadXml throw
				// XmlException.
				if (itemAttributesXmlInternal == null)
				{
					itemAttributesXmlInternal = new XmlDocument();
					if (!string.IsNullOrEmpty(this.ItemAttributes))
					{
						itemAttributesXmlInternal.LoadXml(this.ItemAttributes);
					}
				}
				return itemAttributesXmlInternal;
			}
			set
			{
				this.itemAttributesXmlInternal = value;
				// Writes the document's OuterXml back to the column, so the cache and the stored
				// text match after a set.
				this.ItemAttributes = value.OuterXml;
			}
		}

		#endregion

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

		public CInventoryItemData() {}
		public CInventoryItemData(DataRow row) : base(row) {}

		#endregion

		#region Metadata
		protected override IMetadata Meta {
			get {
				return CInventoryItemDataMetadata.Meta();
			}
		}
		#endregion

		#region DynamicQuery

		protected override esCInventoryItemDataQuery GetDynamicQuery()
		{
			// Created and wired once; later calls return the same object until QueryReset clears
			// it.
			if (query == null)
			{
				query = new CInventoryItemDataQuery();
				base.InitQuery(query);
			}
			
			return query;
		}
		
		public CInventoryItemDataQuery Query
		{
			get { return (CInventoryItemDataQuery)this.GetDynamicQuery(); }
		}
		
		public void QueryReset()
		{
			query = null;
		}
		
		/// <summary>
		/// Replaces the cached query with the caller's and wires it through InitQuery before
		/// loading, so the results fill this entity and later Query reads return this query.
		/// </summary>
		public bool Load(CInventoryItemDataQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			
			return this.Query.Load();
		}
		
		private CInventoryItemDataQuery query;
		#endregion
	}
}
