/*
 * Adds read access to the XML held in an S_EventType row's Attributes column, on top of the
 * esSEventType base. AttributesXml parses that string once into a cached XmlDocument, and
 * AttributeXml finds the first element whose tag matches an Attribute enum name.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	public class SEventType : esSEventType
	{
		#region XmlDocument, XmlElement stuff
		/// <summary>
		/// Each member name is used as the XML tag searched for, so Attribute.sync looks up
		/// elements named "sync".
		/// </summary>
		public enum Attribute { startQuestionnaire, endQuestionnaire, sync, commsProfile };

		private XmlDocument attributesXmlInternal = null;
		public XmlDocument AttributesXml
		{
			get
			{
				// Parsed on first access only, and later reads return the same document. A null or
				// empty column gives an empty document, and text that is not well-formed XML makes
				// LoadXml throw.
				if (attributesXmlInternal == null)
				{
					string xmlLocal = Attributes;
					attributesXmlInternal = new XmlDocument();
					if (!string.IsNullOrEmpty(xmlLocal)) attributesXmlInternal.LoadXml(xmlLocal);
				}
				return attributesXmlInternal;
			}
		}

		public XmlElement AttributeXml(Attribute attribute)
		{
			// Searches every descendant of the root, not only its children, and returns the first
			// match; the result is null when nothing matches or there is no root element.
			if (AttributesXml.DocumentElement != null)
				return AttributesXml.DocumentElement.GetElementsByTagName(attribute.ToString())
					.Cast<XmlElement>().FirstOrDefault();
			return null;
		}
		#endregion

		#region Private/protected overridden methods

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
		#endregion

		#region Public properties/methods

        public SEventType() { }
        
        public SEventType(DataRow row)
            : base(row)
        {
        }

		protected override IMetadata Meta
		{
			get { return SEventTypeMetadata.Meta(); }
		}

		/// <summary>
		/// Cache shared by GetDynamicQuery, Query and Load; QueryReset clears it so the next access
		/// builds and initialises a new one.
		/// </summary>
		private SEventTypeQuery query;
		protected override esSEventTypeQuery GetDynamicQuery()
		{
			if (query == null)
			{
				query = new SEventTypeQuery();
				this.InitQuery(query);
			}

			return query;
		}

		public SEventTypeQuery Query
		{
			get
			{
				if (query == null)
				{
					query = new SEventTypeQuery();
					this.InitQuery(query);
				}

				return query;
			}
		}

        public void QueryReset()
        {
            query = null;
        }

        /// <summary>
        /// Takes a SEventTypeQuery object for loading the current instance of SEventType.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns>True when successful. False when it fails.</returns>
        public bool Load(SEventTypeQuery query)
        {
            this.query = query;
            this.InitQuery(this.query);
            return this.Query.Load();
        }

		#endregion
	}
}
