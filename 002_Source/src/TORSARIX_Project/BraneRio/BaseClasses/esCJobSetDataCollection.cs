/*
 * Base collection of job-set entities. A query wired through InitQuery or HookupQuery fills the
 * collection via OnQueryLoaded, and the typed members narrow the untyped base results to
 * CJobSetData.
 */
using System;
using System.Data;
using System.Collections;
using System.Xml.Serialization;
using System.Xml.Schema;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	abstract public class esCJobSetDataCollection : CollectionBase
	{		
		public esCJobSetDataCollection()
		{
					
		}
	
		protected override string GetCollectionName()
		{
			return "CJobSetDataCollection";
		}
		
		protected void InitQuery(esCJobSetDataQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			// The query runs on the collection's own connection.
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}			
		
		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);			
			
			// Reports success only when at least one row was loaded, so an empty result returns
			// false.
			if (this.RowCount > 0)
			{
				return true;
			}
			else			
			{
				return false;
			}			
		}
		
		protected override void HookupQuery(esDynamicQuery query) 
		{
			// A query of any other type becomes null through the as cast, and InitQuery then fails
			// on its first member access.
			this.InitQuery(query as esCJobSetDataQuery);
		}
				
		#region Virtual Methods
		
		public virtual CJobSetData DetachEntity(CJobSetData entity) 
		{
			return base.DetachEntity(entity) as CJobSetData;
		}
		
		public virtual CJobSetData AttachEntity(CJobSetData entity) 
		{
			return base.AttachEntity(entity) as CJobSetData;
		}
		
		public virtual void Combine(CJobSetDataCollection collection) 
		{
			base.Combine(collection);
		}
		
		new public CJobSetData this[int index]  
		{
			// The as cast yields null if the slot holds something other than a CJobSetData.
			get { return base[index] as CJobSetData; }
		}
		
		public override Type GetEntityType() 
		{
			return typeof(CJobSetData);
		}
		
		#endregion
	}
}
