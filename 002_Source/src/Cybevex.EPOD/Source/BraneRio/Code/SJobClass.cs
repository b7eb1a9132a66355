/*
 * Concrete S_JobClass entity that supplies metadata and a lazily created SJobClassQuery, wired to
 * this entity through InitQuery. The same cached query serves both the public Query property and
 * GetDynamicQuery. As a result, a primary key load and caller-built filters act on one object
 * until QueryReset discards it. The key and hierarchy hooks are empty.
 */
using System.Data;
using System.Collections.Generic;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

namespace BraneRio
{
	public class SJobClass : esSJobClass
	{
		#region GetHierarchicalProperties
		protected override List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();
			
			return props;
		}
		
		#endregion

		#region ApplyPreSaveKeys
		
		protected override void ApplyPreSaveKeys()
		{
		}
		#endregion
		
		#region ApplyPostSaveKeys
		
		protected override void ApplyPostSaveKeys()
		{
		}
		#endregion
		
		#region ApplyPostOneSaveKeys
		
		protected override void ApplyPostOneSaveKeys()
		{
		}
		#endregion
		
		#region Constructor(s)
		public SJobClass()
		{
		}
		
		public SJobClass(DataRow row) : base(row)
		{
		}
		#endregion
				
		#region Properties
		
		public SJobClassQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new SJobClassQuery();
					InitQuery(this.query);
				}
				
				return this.query;
			}
		}
		
		private SJobClassQuery query;
		#endregion
		
		#region QueryReset Method
		/// <summary>
		/// The next access to Query or GetDynamicQuery creates and wires a new query.
		/// </summary>
		public void QueryReset()
		{
			this.query = null;
		}
		#endregion	

		#region Load Methods
		
		/// <summary>
		/// Replaces the cached query with the caller's, wires it to this entity and loads it; the
		/// result comes from OnQueryLoaded.
		/// </summary>
		public bool Load(SJobClassQuery query)
		{
			this.query = query;
			InitQuery(this.query);
			return this.Query.Load();
		}		
		#endregion
		
		#region IMetadata Members

		override protected IMetadata Meta
		{
			get
			{
				return SJobClassMetadata.Meta();
			}
		}
		
		override protected esSJobClassQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new SJobClassQuery();
				InitQuery(this.query);
			}
		
			return this.query;
		}

		#endregion
	}
}
