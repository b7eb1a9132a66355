/*
 * Concrete job type entity: it supplies the metadata and the query that esSJobType needs for
 * loading by key. It keeps one query that is built and wired on first use and can be replaced or
 * reset.
 */
namespace BraneRio
{	
	public class SJobType : esSJobType
	{
		/// <summary>
		/// Returns an empty list, so no related collections are exposed as hierarchical properties.
		/// </summary>
		override protected System.Collections.Generic.List<EntitySpaces.Core.esPropertyDescriptor> GetHierarchicalProperties()
		{
			System.Collections.Generic.List<EntitySpaces.Core.esPropertyDescriptor> props = new System.Collections.Generic.List<EntitySpaces.Core.esPropertyDescriptor>();
			return props;
		}
		
		override protected void ApplyPreSaveKeys()
		{
		}
		
		override protected void ApplyPostSaveKeys()
		{
		}
		
		override protected void ApplyPostOneSaveKeys()
		{
		}

		public SJobType()
		{
		}

		public SJobType(System.Data.DataRow row) : base(row)
		{
		}

		override protected EntitySpaces.Interfaces.IMetadata Meta
		{
			get
			{
				return SJobTypeMetadata.Meta();
			}
		}
		
		override protected esSJobTypeQuery GetDynamicQuery()
		{	
			if (this.query == null)
			{
				this.query = new SJobTypeQuery();
				this.InitQuery(query);
			}			
			
			return this.query;
		}
		
		public SJobTypeQuery Query
		{
			get
			{
				if (this.query == null) 
				{
					this.query = new SJobTypeQuery();
					base.InitQuery(this.query);
				}
				
				return this.query;			
			}
		}

		public void QueryReset()
		{
			this.query = null;
		}

		/// <summary>
		/// Wires the caller's query to this entity before loading, so a result with more than one
		/// row throws in OnQueryLoaded.
		/// </summary>
		public bool Load(SJobTypeQuery query)
		{
			this.query = query;			
			base.InitQuery(this.query);
			return Query.Load();
		}

		private SJobTypeQuery query;
	}
}
