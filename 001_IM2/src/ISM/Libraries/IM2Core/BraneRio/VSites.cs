using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Data;
using System.Data.SqlTypes;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;
using BraneRio;

namespace BraneRio
	{
	public class VSites : esVSites
		{
        #region Attributes Support
        
        private XmlDocument attributesXmlInternal = null;
        public XmlDocument AttributesXml
            {
            get
                {
                if (attributesXmlInternal == null)
                    {
                    string siteAttributes = SiteAttributes;
                    attributesXmlInternal = new System.Xml.XmlDocument();
                    if (!string.IsNullOrEmpty(siteAttributes)) attributesXmlInternal.LoadXml(siteAttributes);
                    }
                return attributesXmlInternal;
                }
            }

        public enum Attribute
            {
            DefaultLanguageCode,
            DefaultCurrencyCode,
            TimeZoneDescription
            }

        public XmlElement AttributeXml(Attribute attributeType)
            {
            if (AttributesXml.DocumentElement != null)
                return AttributesXml.DocumentElement.GetElementsByTagName(attributeType.ToString()).Cast<XmlElement>().FirstOrDefault();
            return null;
            }

        #endregion 

        #region Custom hierarchical data event handling code
		/// <summary>
		/// Called by GetHierarchicalProperties method. Allows adding additional properties
		/// to Source.SaveOptions PropertyGrid for loading what is saved for esSourceSaveOption.
		/// </summary>
		/// <returns>generic list of esPropertyDescriptor</returns>
		protected override List<esPropertyDescriptor> GetHierarchicalProperties()
			{
			List<esPropertyDescriptor> list = new List<esPropertyDescriptor>();
			return list;
			}
		
		/// <summary>
		/// Called by ApplyPreSaveKeys method.
		/// Allows custom code to read property values to save collection by.
		/// Called before Source.Save(IDictionary keys).
		/// </summary>
		protected override void ApplyPreSaveKeys() 
			{
			}
		
		/// <summary>
		/// Called by ApplyPostSaveKeys method.
		/// Allows custom code to read property values to save collection by.
		/// Called after Source.Save(IDictionary keys).
		/// </summary>
		protected override void ApplyPostSaveKeys() 
			{
			}
		
		/// <summary>
		/// Called by ApplyPostOneSaveKeys method after LoadByPrimaryKey override.
		/// Allows custom code to read property values to save Source by.
		/// Called after LoadByPrimaryKey(IDictionary keys).
		/// </summary>
		protected override void ApplyPostOneSaveKeys() 
			{
			}
		#endregion

#region Object Constructors

		public VSites() : base()
			{
			}
		
		public VSites(DataRow row) : base(row)
			{
			}

#endregion

		protected override IMetadata Meta
			{
			get { return BraneRio.VSitesMetadata.Meta(); }
			}

		#region Dynamic Query Related
		
		private VSitesQuery query;
		
		/// <summary>
		/// Creates a new dynamic query instance
		/// </summary>
		/// <returns>The new query object</returns>
		protected override esVSitesQuery GetDynamicQuery()
			{
			if (this.query == null)
				{
				this.query = new VSitesQuery();
				this.InitQuery(query);
				}
			return this.query;
			}

		///<summary>
		/// Associated VSitesQuery instance with the entity.
		///</summary>
		public VSitesQuery Query
			{
			get
				{
				if (this.query == null)
					{
					this.query = new VSitesQuery();
					this.InitQuery(query);
					}
				return this.query;
				}
			}

		/// <summary>
		/// Resets Query to an unused state. If you have called Load(VSitesQuery Object).
		/// You must call this method before you can use the Query object again.
		/// </summary>
		public void QueryReset()
			{
			this.query = null;
			}

		
		/// <summary>
		/// Loads the entity records using the passed query.
		/// </summary>
		/// <returns> true if records found</returns>
		public bool Load(VSitesQuery query)
			{
			this.query = query;
			this.InitQuery(this.query);
			return Query.Load();
			}

		#endregion
		}
	}
