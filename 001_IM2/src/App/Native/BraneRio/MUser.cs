/*
 * A user record on top of esMUser that exposes the UserAttributes column as an XmlDocument parsed
 * on first read, finds single attribute elements by enum name, and loads a collection of users by
 * ID. Query, GetDynamicQuery and Load share one cached query field that InitQuery wires to this
 * entity, and QueryReset clears it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class MUser : esMUser
	{
		private XmlDocument attributesXmlInternal = null;
		public XmlDocument AttributesXml
		{
			get
			{
				// Parsed once and cached, so later changes to UserAttributes are not reflected
				// here. A null or empty column gives an empty document with no DocumentElement.
				// The field is set before LoadXml runs, so if parsing throws, later reads return
				// the empty document.
				if (attributesXmlInternal == null)
				{
					string attributesXml = UserAttributes;
					attributesXmlInternal = new XmlDocument();
					if (!String.IsNullOrEmpty(attributesXml))
					{
						attributesXmlInternal.LoadXml(attributesXml);
					}
				}
				return attributesXmlInternal;
			}
		}
		public XmlElement AttributeXml(Attribute attributeType)
		{
			// Searches every descendant of the root for the enum's name. Attribute.AllowOwnVehicle
			// returns the first element named AllowOwnVehicle at any depth, or null when there is
			// none or the document has no root.
			if (AttributesXml.DocumentElement != null)
			{
				return (XmlElement)AttributesXml.DocumentElement.GetElementsByTagName(attributeType.ToString()).Cast<XmlElement>().FirstOrDefault();
			}
			return null;
		}
		
		public enum Attribute
		{
			AllowOwnVehicle
		}


		public static BraneRio.MUserCollection LoadUsers(String[] userIDs)
		{
			BraneRio.MUserCollection users = new BraneRio.MUserCollection();
            // On any failure the collection is disposed before the exception is rethrown, so a
            // caller never receives it.
            try
            {
                // An empty array returns an empty collection without querying. Otherwise only the
                // UserName column is selected for the matching IDs.
                if (userIDs.Length > 0)
                {
                    BraneRio.MUserQuery userQuery = new BraneRio.MUserQuery();
                    userQuery.Where(userQuery.UserID.In(userIDs));
                    userQuery.Select("UserName");
                    users.Load(userQuery);
                }
                return users;
            }
			catch { if(users != null) users.Dispose(); throw; }
        }
        
		/// <summary>
		/// Returns the list of esPropertyDescriptors for all hierarchical properties
		/// </summary>
		/// <returns>esPropertyDescriptor List containing all hierarchical esPropertyDescriptors (empty if none at all)</returns>
		protected override List<esPropertyDescriptor>GetHierarchicalProperties()
		{
			List<esPropertyDescriptor> descriptors = new List<esPropertyDescriptor>();
			return descriptors;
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

		#region Standard Constructors

		public MUser()
		{
		}

		public MUser(DataRow row) : base(row)
		{
		}
		#endregion

		#region Required Methods

		protected override IMetadata Meta
		{
			get { return MUserMetadata.Meta(); }
		}

		#endregion

		#region Query Logic

		protected override esMUserQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new MUserQuery();
				this.InitQuery(this.query);
			}
			return this.query;
		}

		public MUserQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new MUserQuery();
					this.InitQuery(this.query);
				}
				return this.query;
			}
		}

		public void QueryReset()
		{
			this.query = null;
		}

		public bool Load(MUserQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}


		private MUserQuery query = null;
		#endregion
	}
}
