/*
 * A concrete job-set entity. It adds a schema check for the M_JobSetData table, lazy parsing of
 * the JobSetAttributes text as XML with lookup of named elements, and a cached MJobSetDataQuery
 * shared by GetDynamicQuery and Query; the base class's dynamic primary-key load runs through that
 * query. The key-propagation hooks are empty, and no hierarchical properties are exposed.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class MJobSetData : esMJobSetData
	{
        private MJobSetDataQuery query;

        public static bool TableExists
        {
            get { return Evvinia.Synchronization.Client.SyncSchema.TableExists("M_JobSetData"); }
        }

        #region Attributes Xml
		#region Attribute enum
		public enum Attribute
		{
			AdditionalInformation,
			Journey,
			Debrief
		}
		#endregion
		private XmlDocument attributesXmlInternal;

		public XmlDocument AttributesXml
		{
			get
			{
				// Parsed once and cached, so a later change to JobSetAttributes does not refresh
				// this document. An empty value leaves a document with no root, and malformed text
				// makes LoadXml throw XmlException.
				if (attributesXmlInternal == null)
				{
					attributesXmlInternal = new XmlDocument();
					if (!string.IsNullOrEmpty(JobSetAttributes))
					{
						attributesXmlInternal.LoadXml(JobSetAttributes);
					}
				}
				return attributesXmlInternal;
			}
		}

		public XmlElement AttributeXml(Attribute attribute)
		{
			// A document with no root, as when JobSetAttributes is empty, has no elements to
			// search.
			if (AttributesXml.DocumentElement == null)
			{
				return null;
			}
			else
			{
				// Searches every descendant of the root for a tag equal to the enum name and
				// returns the first match or null. For example, Attribute.Journey looks for a
				// Journey element.
				return AttributesXml.DocumentElement.GetElementsByTagName(attribute.ToString()).Cast<XmlElement>().FirstOrDefault();
			}
		}
		#endregion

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

		#region entity

		public MJobSetData()
		{
		}
	
		public MJobSetData(DataRow row) : base(row)
		{
		}

        protected override EntitySpaces.Interfaces.IMetadata Meta
        {
            get
            {
                return MJobSetDataMetadata.Meta();
            }
        }

        protected override esMJobSetDataQuery GetDynamicQuery()
        {
            // Shares the field with Query, so the base class's dynamic primary-key load and
            // callers use one query instance and its conditions.
            if (this.query == null)
            {
                this.query = new MJobSetDataQuery();
                this.InitQuery(this.query);
            }

            return this.query;
        }

        public MJobSetDataQuery Query
        {
            get
            {
                if (this.query == null)
                {
                    this.query = new MJobSetDataQuery();
                    this.InitQuery(this.query);
                }

                return this.query;
            }
        }

        public void QueryReset()
        {
            this.query = null;
        }

        public bool Load(MJobSetDataQuery query)
        {
            // Replaces the cached query and wires it to this entity, so loading it fills this
            // entity.
            this.query = query;
            this.InitQuery(this.query);
            return Query.Load();
        }
		#endregion
	}
}
