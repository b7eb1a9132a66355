using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace BraneRio
{
	public class CItemStatusQuantity : esCItemStatusQuantity
	{
		XmlDocument itemAttributesXmlInternal;
		CItemStatusQuantityQuery query;

		public XmlDocument AttributesXml
		{
			get
			{
				if (itemAttributesXmlInternal == null)
				{
					itemAttributesXmlInternal = new XmlDocument();
					if (!string.IsNullOrEmpty(ItemStatusQuantityAttributes))
						itemAttributesXmlInternal.LoadXml(ItemStatusQuantityAttributes);
				}
				return itemAttributesXmlInternal;
			}
		}

		public XmlElement AttributeXml(Attribute attribute)
		{
			if (AttributesXml.DocumentElement != null)
				return AttributesXml.DocumentElement.GetElementsByTagName(attribute.ToString()).Cast<XmlElement>().FirstOrDefault();

			return null;
		}
		protected override System.Collections.Generic.List<EntitySpaces.Core.esPropertyDescriptor> GetHierarchicalProperties()
		{
			System.Collections.Generic.List<EntitySpaces.Core.esPropertyDescriptor> props = new System.Collections.Generic.List<EntitySpaces.Core.esPropertyDescriptor>();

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

        public CItemStatusQuantity()
        {
        }

        public CItemStatusQuantity(System.Data.DataRow row)
            : base(row)
        {
        }
		#region Dynamic Query Methods

		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
			get
			{
				return CItemStatusQuantityMetadata.Meta();
			}
		}

		protected override esCItemStatusQuantityQuery GetDynamicQuery()
		{
			if (null == query)
			{
				query = new CItemStatusQuantityQuery();
				this.InitQuery(query);
			}

			return query;
		}

		#region Query w/ Code completion

		public CItemStatusQuantityQuery Query
		{
			get
			{
				if (null == query)
				{
					query = new CItemStatusQuantityQuery();
					this.InitQuery(query);
				}

				return query;
			}
		}

		public void QueryReset()
		{
			query = null;
		}

		public bool Load(CItemStatusQuantityQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		#endregion

		#region Enums

		public enum Attribute
		{
			/// <summary>
			/// This attribute stores the comment that the user enters for the status on a job line (not an item).
			/// </summary>
			StatusComment,
			/// <summary>
			/// This attribute stores whether the quantity has been altered to indicate that an additional item is present.
			/// </summary>
			AdditionalItemComment,
			/// <summary>
			/// This attribute stores the comment that describes why a capture quantity has more than the expected item qty.
			/// </summary>
			QtyExceededComment
		}
		#endregion
		#endregion

    }
}
