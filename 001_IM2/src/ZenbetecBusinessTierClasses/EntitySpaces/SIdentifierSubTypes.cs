/*
 * Entity for one row of the S_IdentifierSubTypes table. It takes its metadata from the shared
 * SIdentifierSubTypesMetadata singleton and keeps one typed query object. Either GetDynamicQuery
 * or Query creates that query the first time it is needed, and Load can replace it with a query
 * supplied by the caller.
 */
using System.Data;
using System.Collections.Generic;

using EntitySpaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using BraneRio;

namespace BraneRio
{
	/// <summary>
	/// Encapsulates the 'S_IdentifierSubTypes' table
	/// </summary>

	public class SIdentifierSubTypes : esSIdentifierSubTypes
	{
		/// <summary>
		/// Single query shared by Query, GetDynamicQuery and Load; it stays null until first needed
		/// or after QueryReset.
		/// </summary>
		private SIdentifierSubTypesQuery query;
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
		
		public SIdentifierSubTypes() : base()
		{
		}
	
		/// <param name="row"></param>
		public SIdentifierSubTypes(DataRow row) : base(row)
		{
		}
		
		#region Private Methods
		
		protected override IMetadata Meta
		{
			get
			{
				return SIdentifierSubTypesMetadata.Meta();
			}
		}

		#endregion

		/// <summary>
		/// Same lazy path as Query, so the base class and callers of Query work on one object.
		/// </summary>
		protected override esSIdentifierSubTypesQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new SIdentifierSubTypesQuery();
				this.InitQuery(query);
			}
			
			return this.query;
		}
		
		#region Shared/Static Query 
		
		public SIdentifierSubTypesQuery Query
		{ 
			get
			{
				if (this.query == null)
				{
					this.query = new SIdentifierSubTypesQuery();
					this.InitQuery(query);
				}
				
				return this.query; 
			}
		}
		
		/// <summary>
		/// Dropping the query makes the next Query or GetDynamicQuery call build and initialize a
		/// fresh one, discarding any conditions set on the old one.
		/// </summary>
		public void QueryReset()
		{
			this.query = null;
		}
		
		
		/// <summary>
		/// The caller's query replaces the stored one and is initialized against this entity before
		/// loading, so later Query calls return that same object.
		/// </summary>
		public bool Load(SIdentifierSubTypesQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		#endregion
		
		
	}
	
} 
