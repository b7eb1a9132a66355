/*
 * Concrete entity for one job-set row, built on esCJobSetData, which supplies the metadata and
 * owns one cached query. Query, Load and GetDynamicQuery all share the query field, and every path
 * into it calls InitQuery so that loaded rows populate this entity.
 */
using System.Collections.Generic;
using System.Data;
using BraneRio;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using System.Xml.Serialization;

namespace BraneRio
{
	public class CJobSetData : esCJobSetData
	{		
		#region Constructors
		public CJobSetData()
		{

		}
	
		public CJobSetData(System.Data.DataRow row)
			: base(row)
		{

		}		
		#endregion

		#region Virtual Properties
		/// <summary>
		/// No related child collections are exposed, so the hierarchical property list is always
		/// empty.
		/// </summary>
		protected override List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();			
			return props;
		}
		#endregion
	
		#region Protected/Private
		/// <summary>
		/// The three key hooks are empty, so no keys are copied to or from related records around a
		/// save.
		/// </summary>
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

		#region Query Logic
		public CJobSetDataQuery Query
		{
			get
			{
				// The query is built on first access and reused afterwards until QueryReset clears
				// it.
				if(this.query == null)
				{
					this.query = new CJobSetDataQuery();
					this.InitQuery(this.query);
				}
				return this.query;
			}
		}
		
		public void QueryReset()
		{
			this.query = null;
		}		

		public bool Load(CJobSetDataQuery query)
		{
			// The caller's query replaces any cached one, and InitQuery must run before Load or
			// the results would not reach this entity.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		#endregion
	
		#region Protected Methods
		CJobSetDataQuery query;
		
		override protected EntitySpaces.Interfaces.IMetadata Meta
		{
			get
			{
				return CJobSetDataMetadata.Meta();
			}
		}
		
		/// <summary>
		/// LoadByPrimaryKeyDynamic calls this; the base version returns null, so this override is
		/// what makes dynamic loading work.
		/// </summary>
		protected override esCJobSetDataQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new CJobSetDataQuery();
				this.InitQuery(query);
			}
			return this.query;
		}
		#endregion
	}
}
