using System.Data;
using System.Data.SqlTypes;
using System.Collections.Generic;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	public class SIdentifierTypes : esSIdentifierTypes
	{
		protected override System.Collections.Generic.List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			System.Collections.Generic.List<esPropertyDescriptor> props = new System.Collections.Generic.List<esPropertyDescriptor>();
			
			return props;
		}
		
		/// <summary>
		/// Called by ApplyPreSave before the save, AddNew or the Update takes place
		///
		/// This version is fired by ApplyPreSave and only on AddNew or Update; not on a Delete
		/// </summary>
		protected override void ApplyPreSaveKeys()
		{
		}
		
		/// <summary>
		/// Called by ApplyPostSave after the save, AddNew or Update takes place
		/// 
		/// This version is fired by ApplyPostSave and only on AddNew or Update; not on a Delete 
		/// </summary>
		protected override void ApplyPostSaveKeys()
		{
		}
		
		/// <summary>
		/// Called by ApplyPostSave, this function is fired after the save
		///
		/// This version is fired by an Update, Save, AddNew or Delete
		/// </summary>
		protected override void ApplyPostOneSaveKeys()
		{
		}
		
		/// <summary>
		/// A convinience enumeration of the Well Known Identifier Types
		/// found in the SIdentifierTypes table
		/// </summary>
		public static class WellKnownTypes
		{
			public const string Default = "ItemHandling";
		}
		
		public SIdentifierTypes() : base()
		{
		}

		public SIdentifierTypes(System.Data.DataRow row) : base(row)
		{
		}

		protected override IMetadata Meta
		{
			get
			{
				return SIdentifierTypesMetadata.Meta();
			}
		}
		
		/// <summary>
		/// Contains the Dynamic LINQ query
		/// </summary>
		private SIdentifierTypesQuery query;
		
		/// <summary>
		/// Used internally
		/// </summary>
		protected override esSIdentifierTypesQuery GetDynamicQuery()
		{
			if (query == null)
			{
				query = new SIdentifierTypesQuery();
				this.InitQuery(query);
			}
			return query;
		}
		
		/// <summary>
		/// Gets the Dynamic LINQ query of the current object
		/// Useful if you need to requery the once loaded object
		/// </summary>
		public SIdentifierTypesQuery Query
		{
			get
			{
				if (query == null)
				{
					query = new SIdentifierTypesQuery();
					this.InitQuery(query);
				}
				return query;
			}
		}
		
		/// <summary>
		/// Resets the Dynamic LINQ query of the current object
		/// Useful if you need to requery the once loaded object
		/// </summary>
		public void QueryReset()
		{
			query = null;
		}
		
		/// <summary>
		/// Loads from the database based on the supplied
		/// SIdentifierTypesQuery
		/// </summary>
		public bool Load(SIdentifierTypesQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
	}
}
