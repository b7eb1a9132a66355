/*
 * Wraps an item-type row as an EntitySpaces entity and exposes boolean flags stored as XML in its
 * ItemTypeAttributes text. The XML is parsed on first access and cached for the entity's lifetime.
 * Each flag asks Xml.ReadXmlNode for a named node, passes "false" as the default, and converts the
 * result with ConvertBool. Queries are created lazily and bound to the entity through InitQuery.
 * Load adopts a caller's query before running it.
 */
using System.Data;
using System.Xml;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using Evvinia.Utils;


namespace BraneRio
{
	public class SItemType : esSItemType
	{
        public const string DefaultItemType = "ITEM";

        /// <summary>
        /// Cached parse of ItemTypeAttributes. It stays an empty document when that text is null or
        /// empty, and later changes to ItemTypeAttributes are not re-read by this instance.
        /// </summary>
        private XmlDocument itemTypeAttributesXmlInternal;
        private SItemTypeQuery query;

        public XmlDocument itemTypeAttributesXml
        {
            get
            {
                if (itemTypeAttributesXmlInternal == null)
                {
                    itemTypeAttributesXmlInternal = new XmlDocument();
                    if (!string.IsNullOrEmpty(this.ItemTypeAttributes))
                    {
                        // The field is assigned before LoadXml runs, so if LoadXml throws on
                        // malformed text, later reads return that document without parsing again.
                        itemTypeAttributesXmlInternal.LoadXml(this.ItemTypeAttributes);
                    }
                }
                return itemTypeAttributesXmlInternal;
            }
        }

        public bool ExcludeFromJobSummaryTotals
        {
            get { return ConvertBool(Xml.ReadXmlNode(itemTypeAttributesXml, "ExcludeFromJobSummaryTotals", "false")); }
        }

        public bool ExcludeFromLoadCheck
        {
            get { return ConvertBool(Xml.ReadXmlNode(itemTypeAttributesXml, "ExcludeFromLoadCheck", "false")); }
        }

        public bool ExcludeFromUnload
        {
            get { return ConvertBool(Xml.ReadXmlNode(itemTypeAttributesXml, "ExcludeFromUnload", "false")); }
        }

        public bool AdditionalItemSignatureRequired
        {
            get
            {
                return ConvertBool(Xml.ReadXmlNode(itemTypeAttributesXml, "AdditionalItemSignatureRequired", "false"));
            }
        }    
        
		protected override List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			List<esPropertyDescriptor> properties = new List<esPropertyDescriptor>();
			return properties;
		}

        #region Internal Methods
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

		#region Constructors
		public SItemType() : base()
		{
		}

		public SItemType(DataRow row) : base(row)
		{
		}
		#endregion
		
		#region Protected Members
		protected override IMetadata Meta
		{
			get
			{
				return SItemTypeMetadata.Meta();
			}
		}
		/// <summary>
		/// Shares the cached query field with Query, so both hand out the same bound instance until
		/// QueryReset clears it.
		/// </summary>
		protected override esSItemTypeQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new SItemTypeQuery();
				this.InitQuery(query);
			}
			return this.query;
		}
		#endregion
		
		#region Public Members
		
		public SItemTypeQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new SItemTypeQuery();
					InitQuery(query);
				}
				return this.query;
			}
		}
		
		/// <summary>
		/// Dropping the cached query makes the next Query access build a fresh one with no
		/// conditions carried over.
		/// </summary>
		public void QueryReset()
		{
			this.query = null;
		}
		
		/// <summary>
		/// Replaces the cached query so that Query returns the caller's object. InitQuery then
		/// attaches this entity's load callback and connection before the load runs.
		/// </summary>
		public bool Load(SItemTypeQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
        #endregion
    }
}
