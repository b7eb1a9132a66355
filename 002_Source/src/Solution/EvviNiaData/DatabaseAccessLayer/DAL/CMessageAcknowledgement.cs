/*
 * Concrete message acknowledgement entity built on esCMessageAcknowledgement. It can be created
 * empty or from a DataRow, and it exposes no hierarchical child properties. It keeps a lazily
 * created CMessageAcknowledgementQuery, which Load replaces with a caller-supplied one before
 * running it.
 */
using System.Collections.Generic;
using System.Data;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class CMessageAcknowledgement : esCMessageAcknowledgement
	{
		
		/// <summary>
		/// Returns an empty list, so no related child collections are offered as properties.
		/// </summary>
		protected override List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();
		
			return props;
		}
		
		/// <summary>
		/// Used internally. For advanced users only.
		/// </summary>
		protected override void ApplyPreSaveKeys()
		{
		}
		
		/// <summary>
		/// Used internally. For advanced users only.
		/// </summary>
		protected override void ApplyPostSaveKeys()
		{
		}
		
		/// <summary>
		/// Used internally. For advanced users only.
		/// </summary>
		protected override void ApplyPostOneSaveKeys()
		{
		}
		
		public CMessageAcknowledgement() : base()
		{
		}
		
		public CMessageAcknowledgement(DataRow row) : base(row)
		{	
		}
		
		#region Query Logic
		
		protected override IMetadata Meta { get { return CMessageAcknowledgementMetadata.Meta(); } }
		
		/// <summary>
		/// Creates and initializes the query on first use, then reuses it until QueryReset sets it
		/// back to null.
		/// </summary>
		protected override esCMessageAcknowledgementQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new CMessageAcknowledgementQuery();
				this.InitQuery(query);
			}
			
			return this.query;
		}
		
		private CMessageAcknowledgementQuery query;
		
		public CMessageAcknowledgementQuery Query
		{
			get	{ if (this.query == null) { this.query = new CMessageAcknowledgementQuery(); this.InitQuery(query); } return this.query; }
		}
		
		public void QueryReset()
		{
			this.query = null;
		}

		/// <summary>
		/// Binds the caller's query to this entity, then loads through the Query getter, which
		/// returns that same object.
		/// </summary>
		public bool Load(CMessageAcknowledgementQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
		return this.Query.Load();
		}
		#endregion
	}
}
