/*
 * Represents one S_ClientIndices row as an entity, created empty or from a DataRow, with its own
 * lazily created query for loading itself. The save-key hooks are empty and
 * GetHierarchicalProperties returns an empty list, so the entity exposes no related-entity
 * navigation and copies no keys around a save.
 */
using System.Collections.Generic;
using System.Data;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class SClientIndices : esSClientIndices
	{
		public SClientIndices()
		{
		
		}
	
		public SClientIndices(DataRow row)
			: base(row)
		{
		
		}
		
		#region IHierarchical Members
		protected override List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();

			return props;
		}
		#endregion
		
	    protected override void ApplyPreSaveKeys()
	    {

	    }
	    
	    protected override void ApplyPostSaveKeys()
	    {

	    }
		
	    protected override void ApplyPostOneSaveKeys()
	    {

	    }
		
		protected override IMetadata Meta
		{
			get { return SClientIndicesMetadata.Meta(); }
		}
		
		protected override esSClientIndicesQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new SClientIndicesQuery();
				this.InitQuery(query);
			}
			return this.query;
		}
		
		private SClientIndicesQuery query;
		
		#region Linq
		public SClientIndicesQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new SClientIndicesQuery();
					this.InitQuery(query);
				}
				return this.query;
			}
		}
		
		public void QueryReset()
		{
			this.query = null;
		}
		
		public bool Load(SClientIndicesQuery query)
		{
			// The given query is stored first, so the Query getter returns it instead of building
			// a new one.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		#endregion
	}
}
